/*
 * Holds the banner and interstitial ad unit identifiers as a plain pair of strings.
 */
using UnityEngine ;


public struct AdmobIDs
{
	public  string BannerID ;
	public  string InterstitialID ;
}
