using UnityEngine;
using UnityEngine.UI;


/// <summary> KARTLARIN DÖNME VE GÖRSEL ESLESTIRMELERIN YAPILDIGI BÖLÜM </summary>
public class KartDondur : MonoBehaviour
{
    /// <summary> KARTA TIKLANDIGINDA ACILACAK SPRITE(BLURRY RESMI) </summary>
    public Sprite donusecekResim;
    /// <summary> OYUN BASLARSA ILK SAHNEDEKI GORSEL </summary>
    public Sprite varsayilanResim;   
    /// <summary> GECIKME HIZINDA FLIP YAPILIR YANI ANIMASYONLAR ARASI GERI FLIP YAPILIP GIDEN FLIP DEGERLERI FLIP YAPILARAK OLUP BITEN ISLERE ORTAM OLUSTURULUR </summary>
    public float gecikme;
    public float donmeHizi = 400f;
    Image myImgComp;
    Button myBtnComp;
    Animator myAnim;
    /// <summary> UI KARTLARDAKI GEÇIS ANIMASYONUNUN TASIDIGI SCRIPT </summary>
    public AnimationClip KartAnimasyonDosyasi;
    /// <summary> KART SILME SURESINI ANLIK OLARAK BAGLAMAK ICIN </summary>
    public float kartiSilmeSuresi;
    public AudioClip KartAcilmaSesi;
    AudioSource mySource;
    GameController _GameController;
    /// <summary> KARTIN TAMAMEN YOK EDILME HIZINI BELIRLER </summary>
    
    public float KartKuculmeSuresi = 50f;
    /// <summary> KARTA TIKLAMAYI DEVRE DISI BIRAKMAK ICIN </summary>
    public bool DokunmayiKilitle = true;
    void Start()
    {
        
        _GameController = FindObjectOfType<GameController>(); // GAMECONTROLLER SCRIPTININ BILGILERINE ERISIM SAGLAMAK ICIN 
        mySource = GetComponent<AudioSource>();
        myImgComp = GetComponent<Image>(); // IMAGE BILGILERINE ULASMAK ICIN
        myBtnComp = GetComponent<Button>(); // BUTTON COMPONENTINE ULASMAK ICIN
        myAnim = GetComponent<Animator>(); // ANIMATÖR COMPONENTINE ULASMAK ICIN 
        // BURADA KARTLIRN OYUN BASINDA AYARLANAN SURELERDE YANILIP KAPANMASINI DEVAM ETTIRME ISLEMI YAPILIYOR.
        if (GameController.kartGosterilmeSuresi >= .5f)
        {
            // The added term is the length of the level-start text's clip.
            Invoke("KartlariGoster", gecikme + _GameController.LevelStartText.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.length );            
        }
        // BURADA KARTLIRN OYUN BASINDA AYARLANAN SURELERDE YANILIP KAPANMASINI DURDURMA ISLEMI YAPILIYOR VE ILERDE TIKLADIGIMIZDA KAPANMASINA YARDIMCI  IS YAPILIYOR.
        else
        {
            //DURDURULAN KARTLARDA ACILIP KAPATMA ISLEMINI PEKISTIRMEK ICIN ANIMATION CLIP SURESINI 2 ILE CARPTIK 
            Invoke("StartInvoke", _GameController.LevelStartText.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.length*2  );
        }
    }    
    void StartInvoke()
    {
        DokunmayiKilitle = false;
        // Each card adds one. The countdown starts when the total reaches kartSayisi.
        GameController.kapananKart++;            
    }
    /// <summary> OYUN START FONKSIYONUNDAKI INVOKE ICIN ACILACAK INVOKE. BURADA HERBIR KARTI IMAGE COMPONENTINE ERISIP ANIMASYON ILE ACABILMEK ICIN </summary>
    void KartlariGoster()
    {
        myAnim.SetBool("Aktif", true); // ANIMASYON SCRIPTTAKI TRANSITION EKLENTILERE BAGLI COMPONENTLER AKTIF EDILIYOR
        DokunmayiKilitle = false;
        // The sprite swaps halfway through the flip. With a 0.5 s clip, it swaps at 0.25 s and the
        // animator turns off at 0.5 s.
        Invoke("ResimDegistir", KartAnimasyonDosyasi.length * .5f); // KARTAN GELEN ANIMASYON DOSYASINDAN ALINAN ANIMASYON SURESINDEN YARISINDA RESMIN DEGISMESI GEREKIYOR
        Invoke("DeAktif", KartAnimasyonDosyasi.length);
        // KART GOSTERILMESI ICIN KOSULLAR
        // KART ACILIP KAPAKNIYOR AMA TAM OLARAK GECIS ANIMASYONU TAMAMLANMADAN ALTTAKI INVOKE CAGRILIYOR.
        Invoke("KartlariKapat", GameController.kartGosterilmeSuresi + gecikme);
        CancelInvoke("KartlariGoster");
    }
    /// <summary> UI KARTIN RESMININ DEGISTIGI FONKSIYON. </summary>
    void ResimDegistir()
    {
        // IMAGE COMPONENTININ SPRITE U BUNLARDAN BIRININ OLDUGUNU BELIRLEYIP RESIMI DEGISTIRIYOR
        if (myImgComp.sprite == donusecekResim)
        {
            myImgComp.sprite = varsayilanResim;
        }
        else
        {
            myImgComp.sprite = donusecekResim;
        }
        CancelInvoke("ResimDegistir");
    }
    /// <summary> ANIMASYONU KAPATCAK FONKSIYON </summary>
    private void DeAktif()
    {
        myAnim.SetBool("Aktif", false); // ANIMASYON SCRIPTTAKI TRANSITION EKLENTILERE BAGLI COMPONENTLER DEAKTIF EDILIYOR.
        CancelInvoke("DeAktif");
    }
    /// <summary> OYUN BASLANGICI KARTLARIN KAPATILMASI ICIN INVOKE ICINDE CAGRILAN FONKSIYON  </summary>
    void KartlariKapat()
    {
        //aktif ettik yüz döndü
        myAnim.SetBool("Aktif", true);
        //resim ilk resme dönüldü
        Invoke("ResimDegistir", KartAnimasyonDosyasi.length * .5f);
        //animasyonu kapatttik
        Invoke("DeAktif", KartAnimasyonDosyasi.length);
        // Counted when the flip back starts, not when it ends.
        GameController.kapananKart++;
        CancelInvoke("KartlariKapat");
    }
    /// <summary> KARTA ELLE TIKLANDIGINDA CALISAN FONKSIYON </summary>
    void ClickKartlariGoster()
    {
        myAnim.SetBool("Aktif", true);
        // YAN YANA ACILAN KARTLARI KONTROL ETMEMIZI SAGLAYAN FONKSIYON BURADA ARTTIRILIYOR
        GameController.acilanKart++;
        Invoke("ClickResimDegistir", KartAnimasyonDosyasi.length * .5f);
        Invoke("ClickDeaktif", KartAnimasyonDosyasi.length);
        CancelInvoke("ClickKartlariGoster");
        mySource.PlayOneShot(KartAcilmaSesi);
    }
    void ClickResimDegistir()
    {
        myImgComp.sprite = donusecekResim;
        CancelInvoke("ClickResimDegistir");
    }
    void ClickDeaktif()
    {
        myAnim.SetBool("Aktif", false);
        //ACILAN OBJELERIN LISTESINE KARTIMIZI EKLIYORUZ.
        GameController.acilanObje.Add(gameObject);
        CancelInvoke("ClickDeaktif");
    }
    /// <summary> ELLE TIKLAYARAK YANLIS KARTLARI KAPATTIRMAK ICIN </summary>
    void ClickKartiKapat()
    {
        myAnim.SetBool("Aktif", true);
        mySource.PlayOneShot(KartAcilmaSesi);
        // The face is showing, so the toggle turns it back to varsayilanResim.
        Invoke("ResimDegistir", KartAnimasyonDosyasi.length * .5f);
        Invoke("ClickKartiKapatDeaktif", KartAnimasyonDosyasi.length);
        CancelInvoke("ClickKartiKapat");
    }
    void ClickKartiKapatDeaktif()
    {
        myAnim.SetBool("Aktif", false);
        // Lowered only after the flip back ends, which keeps other cards locked until then.
        GameController.acilanKart--;
        CancelInvoke("ClickKartiKapatDeaktif");
    }  
    void Update()
    {
        //  KART SILINIRKEN KART KONTROLLERINI YAPIYORZU
        if( kartiSilmeSuresi != 0|| GameController.kapananKart != GameController.kartSayisi || Mathf.FloorToInt(GeriSayim.SayacSuresi) == 0 || GameController.acilanKart >= 2 ||  (myImgComp.sprite == donusecekResim) || myAnim.GetBool("Aktif")||DokunmayiKilitle )
        {
            myBtnComp.interactable = false;
        }
        // ACILACAK KARTIN KONTROLUNU YAPIYORUZ.
        else
        {
             myBtnComp.interactable = true;
        }
        // KARTIMIZ SILINIRKEN BUTON KARTINDA KAPATMA FONKSIYONUNU CAGIRIYORUZ.
        if (kartiSilmeSuresi != 0)
        {
            // Queued again every frame while set. Each queued call shrinks the card one step, so
            // shrinking speeds up once the first delay has passed.
            Invoke("KartiSil", kartiSilmeSuresi);
        }
    }
    /// <summary> BUTONA TIKLANDIGINDA KARTIMIZ ANIMASYON ILE ACILIYOR. </summary>
    public void Dondur()
    {
        // DOKUNMA SAYISI 2 DEN KUCUKKSE VE ACILAN KART SAYISI 2 DEN KUCUKKSE KARTI ACABILMESI ICIN INVOKE ICINDE GECIKTIREREK CAGIRIYORUZ.
        if (Input.touchCount < 2 && GameController.acilanKart < 2)
        {
            Invoke("ClickKartlariGoster",0);
        }
    }
    /// <summary> KART KAPANIRKEN SILME IŞLEMİ]
    /// KART VE GÖRSEL YOK EDİLİYOR </summary>
    public void KartiSil()
    {

        // Each step is deltaTime × KartKuculmeSuresi. MoveTowards lands exactly on 0, so the
        // equality below holds. At 50 and 60 fps, a scale of 1 takes two steps.
        float localScaleVal =Mathf.MoveTowards(transform.localScale.x, 0, Time.deltaTime * KartKuculmeSuresi);
        transform.localScale = new Vector3(localScaleVal, localScaleVal, localScaleVal);
        if (transform.localScale.x == 0)
        {
            // KART SILINDI
            Destroy(gameObject);
            CancelInvoke("KartiSil");
        }
    }
    /// <summary>
    /// Matched, timed-out and scene-unload destroys all count. The loss check in GameController
    /// needs this count to reach kartSayisi.
    /// </summary>
    private void  OnDestroy()
    {
        // KART SILINDI
        GameController.silinenKart++;
    }
}
