// Stand-in for the ad service: asking for an ad prints that one was asked for, and nothing else.
using UnityEngine;

public class AdsManager
{
	public static AdsManager instance = new AdsManager();

	public virtual void CallAds()
	{
		Debug.Log("Ad asked for");
	}
}
