// Stand-in for the Google Mobile Ads script, an ad service that is not rebuilt: asking for an
// interstitial is only written out.
using System;
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public void ShowInterstitial() => Console.WriteLine("GoogleMobileAds: an interstitial was asked for");
}
