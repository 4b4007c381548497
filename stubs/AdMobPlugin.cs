// Stand-in for the AdMob ad plugin (an ad service, not rebuilt): it only says when the banner
// shows or hides.
using System;
using UnityEngine;

public class AdMobPlugin : MonoBehaviour
{
    public static void ShowBannerView()
    {
        Console.WriteLine("AdMobPlugin: banner shown");
    }

    public static void HideBannerView()
    {
        Console.WriteLine("AdMobPlugin: banner hidden");
    }
}
