// Stand-in for the ad service: a rewarded video request is logged and no ad is shown.
using UnityEngine;

public class AppodealAdsManager
{
	public static readonly AppodealAdsManager Instance = new AppodealAdsManager ();

	public void ShowRewardedVideo ()
	{
		Debug.Log ("[ad] rewarded video requested");
	}
}
