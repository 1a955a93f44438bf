/*
 * Shows the intro once per run: after the clip's length the object destroys itself and clears the
 * static flag, so later loads hide it in Awake.
 */
using UnityEngine;

public class introSil : MonoBehaviour
{
    
    public AnimationClip animasyonDosyasi;
    public static bool introGoster = true;

    private void Awake()
    {
        if (!introGoster)
        {
            gameObject.SetActive(false);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        Invoke("introBitti", animasyonDosyasi.length);
    }

    void introBitti()
    {
        introGoster = false;
        Destroy(gameObject);
    }
}
