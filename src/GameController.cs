using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
/// <summary>
///         BU SCRIPT OYUN MENUSUNDEKI BUTUN BUTONLARI VE OYUN ICERISINDEKI   UI PANELLLERERIN KONTROLLERINI SAGLAR.
/// </summary>
public class GameController : MonoBehaviour
{
    /// <summary> ACILAN KARTLARIN OLDUGU LISTE </summary>
    public static List<GameObject> acilanObje = new List<GameObject>();
    /// <summary> ACILAN KART SAYISININ KONTROLU </summary>
    public static int acilanKart;
    /// <summary> KAPANAN KART SAYISININ KONTROLU </summary>
    public static int kapananKart;
    /// <summary> KARTLARIN SAYISI </summary>
    public static int kartSayisi;
    /// <summary> SILINEN KART SAYISI KONTROLUI </summary>
    public static int silinenKart;
    /// <summary> BASARILI ESLESTIRME BELIRLENMESI </summary>
    int basariliEslestirme;
    /// <summary>
    /// Read by KartDondur.Start: below .5 the cards skip the opening reveal, which is what happens
    /// for difficulty 0.
    /// </summary>
    public static float kartGosterilmeSuresi;    
    public AudioClip gameoverSound;
    static AudioClip stGameOverSound;
    public AudioClip timeoutSound;
    AudioSource mySource;
    /// <summary> INSPECTOR PANELINDE TUTULDU SADECE EDITOR ICIN </summary>
    public float KartSilmeHizi = 0.5f;
    /// <summary> YANLIS KART ACILDIGI ZAMAN KART YENIDEN KAPAMDILIP DONDURTULME ISLEMI IOCIN KART INSPECTOR PANELINDE TUTULDU SADECE EDITOR ICIN. </summary>
    public float YanlisKartAcildigindaKapanmaSuresi = 0.25f;
    public static bool SureBittiBool;
    public Text LevelStartText;
    public Button PauseBtn;
/// <summary>  OYUN BASINDA KARTLARIN GOSTERILME SURESI </summary>
    public float[] _OyunBasindaKartinGosterilmeSuresi = { 0f, 1.5f,3f };
    int oyunzorlugu,level,lastscore;
    /// <summary> KARTLARIN OLUSACAGI PREFAB </summary>
    public GameObject kartPrefab;
    /// <summary> SÜRE BITTIGINDE AKTIF EDILECEK PANEL </summary>
    public GameObject GameOverObject;
    public GameObject GamePlayUi;
    /// <summary> SÜRE BITTIGINDE DEAKTIF EDILECEK PANEL </summary>
    public GameObject cardsUi;
    public GameObject nextLevelBtn;
    public GameObject RetryBtn;
    //SKORBOARD
    public Text GameEndText;
    public Text GameDifficultyText;
    public Text LastScore;
    public Text NewScore;
    private void Awake()
    {
        
        // Success and SureBitti leave timeScale at 0, and that carries over into a reloaded scene.
        Time.timeScale = 1; // OYUN DURAKLATILMIS OLABILIR OYUNUN BASINDA NORMAL HIZA GERI DONDURULUYOR.
        oyunzorlugu = PlayerPrefs.GetInt("oyun_zorlugu", 1); // OYUNUN SECILI ZORLUKLARINDAN HANGISINDE OLDUGUMUZUN KONTROLUNU SAGLANILIYOR
        // Level and score are kept per difficulty. For hard, the keys are "DifficultyLevel2" and
        // "score2".
        level = PlayerPrefs.GetInt("DifficultyLevel" + oyunzorlugu, 1); // OYUNUN SECILI ZORLUK SEVIYESININ KONTROLUNU SAGLAMAKTADIR.
        lastscore = PlayerPrefs.GetInt("score" + oyunzorlugu, 0);
        // 1 is normal, 0 is easy and any other value is hard. The same mapping picks the
        // leaderboard in Success.
        LevelStartText.text = ((oyunzorlugu == 1) ? "normal" : ((oyunzorlugu == 0) ? "easy" : "hard")) + "\nLevel " + level;
        LevelStartText.gameObject.SetActive(true);
        // These statics outlive a scene reload, so every round has to reset them here.
        SureBittiBool = false;  //BU DEGISKEN TRUE OLDUGUNDA OYUN BITER.
        acilanKart = 0; // OYUN BASINDA ACILAN KART SAYISI 0 
        kapananKart = 0; // OYUN BASINDA KAPANAN KART SAYISI
        silinenKart = 0; // OYUN BASINDA SILINEN KART SAYISINI 0 BELIRLENIR.
        kartSayisi = GameObject.FindGameObjectsWithTag("Kart").Length; // OYUN BASINDA SAHNEDEKI KART SAYISI BELIRLENIR.
        acilanObje.RemoveRange(0, acilanObje.Count); // OYUN BASINDA ACILAN KARTLARIN OLDUGU LISTE SILINIR.
        mySource = GetComponent<AudioSource>();
        stGameOverSound = gameoverSound;
        kartGosterilmeSuresi =_OyunBasindaKartinGosterilmeSuresi[ PlayerPrefs.GetInt("oyun_zorlugu", 1)]; // KARTLARIN GOSTERILME SURESI BELIRLENIYOR.
        // Pause unlocks after the reveal. With show time 1.5, gecikme 0.2 and a 1 s level-start
        // clip: 3 + 0.4 + 2 = 5.4 s.
        Invoke("KartlarKapatildi",kartGosterilmeSuresi*2 + kartPrefab.GetComponent<KartDondur>().gecikme*2 + LevelStartText.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.length * 2);
    }

    void KartlarKapatildi()
    {
        PauseBtn.interactable = true;
    }
    void Update()
    {
        // AYNI ACILAN KARTLARIN KONTROLÜNÜ YAPIYOR.
        if (acilanKart >= 2 && acilanObje.Count == 2)
        {
            // A pair matches only when both cards use the very same Sprite asset.
            if (acilanObje[0].GetComponent<Image>().sprite == acilanObje[1].GetComponent<Image>().sprite)
            {
                // Each destroy later raises silinenKart through KartDondur.OnDestroy.
                Destroy(acilanObje[0], KartSilmeHizi);
                Destroy(acilanObje[1], KartSilmeHizi);
                acilanObje.RemoveRange(0, acilanObje.Count);
                acilanKart = 0;
                basariliEslestirme += 1;
            }
            else
            {
                // This is scheduled again every frame until the first call empties the list, so
                // the later calls loop over nothing. acilanKart drops as each card finishes
                // flipping down.
                Invoke("KartlariKapat", YanlisKartAcildigindaKapanmaSuresi);
            }
        }
        // BASARILI ESLESME SAYISI KART SAYISINI GECEREK OYUNU KAZANMA VE DURDURMA ISLEMI YAPIYOR.
        if ((basariliEslestirme*2) == kartSayisi)
        {
            // Success also sets timeScale to 0, so this check runs it only once.
            if (Time.timeScale != 0)
            {
                Time.timeScale = 0;
                Success();
            }

        }        
        // ZAMAN BITTIGINDE KARTLARI SILME VE OYUNU BITIRME ISLEMI YAPIYOR.
        else if ((basariliEslestirme*2) != kartSayisi && silinenKart == kartSayisi && SureBittiBool && !GameOverObject.activeSelf)
        {
            if (Mathf.FloorToInt(GeriSayim.SayacSuresi) == 0)
            {
                SureBitti();
            }
            GetComponent<GeriSayim>().enabled = false;
            GeriSayim.SayacSuresi = 1;
        }
    }
    /// <summary> KARTLARI GERI KAPAT </summary>
    void KartlariKapat()
    {
        // ClickKartiKapat is invoked rather than called, so it runs after the list below is
        // cleared. It does not read the list.
        foreach (GameObject _Obje in acilanObje)
        {
            // KARTLARI TEKRAR KAPATABILMEK ICIN KARTIN DONDURME SCRIPTINE ERISIM SAGLIYORUZ.
            _Obje.GetComponent<KartDondur>().Invoke("ClickKartiKapat", 0);

        }
        acilanObje.RemoveRange(0, acilanObje.Count);
    }
    /// <summary> OYUN KAZANILDIGI  ZAMAN CALISIR ESLESTIRMELER BASARILI ISE CALISACAK </summary>
    public void Success()
    {
        nextLevelBtn.SetActive(true);
        cardsUi.SetActive(false); // KART PANELLERI KAPATILIYOR
        GamePlayUi.SetActive(false); // OYUN EKRANI KAPATILIYOR
        GameOverObject.SetActive(true); // OYUN BITENI EKRANI AKTIF EDILIYOR.
        GetComponent<GeriSayim>().enabled = false; // GERI SAYIM DURDURULUYOR.
        GameEndText.text = "CONGRATULATIONS";
        // The new score is the old total plus whole seconds left: 1200 and 37.8 s give 1237. It is
        // saved before the leaderboard send, which reads it back.
        PlayerPrefs.SetInt("score" + oyunzorlugu, lastscore + Mathf.FloorToInt(GeriSayim.SayacSuresi));
        PlayerPrefs.SetInt("DifficultyLevel" + oyunzorlugu, level + 1);
        GameDifficultyText.text = (oyunzorlugu == 1) ? "normal" : ((oyunzorlugu == 0) ? "easy" : "hard");
        GoogleLeaderboard.instance.sendScore(oyunzorlugu == 1 ? GoogleLeaderboard.instance.normalLeaderboard :
                                            oyunzorlugu == 0 ? GoogleLeaderboard.instance.easyLeaderboard :
                                            GoogleLeaderboard.instance.hardLeaderboard, PlayerPrefs.GetInt("score" + oyunzorlugu));
        // Padded to seven digits, so 1237 shows as "0001237".
        LastScore.text = lastscore.ToString().PadLeft(7, '0');
        NewScore.text = PlayerPrefs.GetInt("score" + oyunzorlugu).ToString().PadLeft(7, '0');
        // The int overload excludes 4, so an ad shows on one win in four.
        if (UnityEngine.Random.Range(0, 4) == 0)
        {
            ReklamScript.InsterstitialGoster();
        }
        Time.timeScale = 0;  // OYUN DURDURULUYOR.
    }    
    /// <summary> SÜRE BITTIGINDE CALISACAK FONKSIYON MAC KAYBETTIRIR </summary>
    private void SureBitti()
    {
        RetryBtn.SetActive(true);
        cardsUi.SetActive(false); // KART PANELLERI KAPATILIYOR
        GamePlayUi.SetActive(false); // OYUN EKRANI KAPATILIYOR
        GameEndText.text = "TIMEOVER";
        GameOverObject.SetActive(true); // OYUN BITENI EKRANI AKTIF EDILIYOR.
        mySource.PlayOneShot(timeoutSound);
        GameDifficultyText.text = (oyunzorlugu == 1) ? "normal" : ((oyunzorlugu == 0) ? "easy" : "hard");
        LastScore.text = lastscore.ToString().PadLeft(7, '0');
        // A loss leaves the saved score unchanged.
        NewScore.text = LastScore.text;
        // On a loss the ad always shows.
        ReklamScript.InsterstitialGoster();

        Time.timeScale = 0; // OYUN DURDURULUYOR.
    }
}
