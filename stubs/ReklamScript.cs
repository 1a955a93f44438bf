// Stand-in for the game's ad helper (the ad service): it shows no ad, it counts and prints the
// interstitials asked for.
using System;

public static class ReklamScript
{
    public static int Shown;

    public static void InsterstitialGoster()
    {
        Shown++;
        Console.WriteLine("ad: interstitial shown");
    }
}
