using UnityEngine;
using UnityEngine.UI;

/// <summary> OYUN BASINDA SURE BASLAMASI VE GERI SAYIMIN YAPILDIGI YER </summary>
public class GeriSayim : MonoBehaviour
{
    public Text sayacText;
    /// <summary> OYUN ZORLUKLARINA GORE SAYAC SURESI </summary>
    public float[] SayacDegerleri = {60,100,160};
    public static float SayacSuresi;
    private void Awake()
    {
        SayacSuresi = 0;
        SayacSuresi = SayacDegerleri[PlayerPrefs.GetInt("oyun_zorlugu", 1)];
        sayacText.text = Mathf.FloorToInt(SayacSuresi).ToString("00");
    }
    void Update()
    {
        // SURENIN DUSMESI
        if (GameController.kapananKart == GameController.kartSayisi)
        {
            SayacSuresi =  SayacSuresi - Time.deltaTime;
            // Clamped so the floor lands exactly on 0.
            SayacSuresi = Mathf.Clamp(SayacSuresi, 0, float.PositiveInfinity);
            sayacText.text = Mathf.FloorToInt(SayacSuresi).ToString("00");
        }
        // SURE BITTIGINDE KARTLARI ESIT SURELERDE BITIRMEMIZI SAGLIYOR.
        if (Mathf.FloorToInt(SayacSuresi) == 0)
        {
            GameController.SureBittiBool = true;
            GameObject[] SilinmemisObje = GameObject.FindGameObjectsWithTag("Kart");
            float SilmeSuresi = .1f;
            foreach(GameObject _obje in SilinmemisObje)
            {
                SilmeSuresi = SilmeSuresi + .1f;
                _obje.GetComponent<KartDondur>().kartiSilmeSuresi = SilmeSuresi;
            }
        }
    }
}
