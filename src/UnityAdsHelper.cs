using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows a rewarded video; a finished one grants the lives, and any result lets touches through
/// again.
/// </summary>
public static class UnityAdsHelper 
{
	//функции
	public static void ShowAd(string zone)
	{
		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		
		Advertisement.Show(zone, options);
	}//end func
	
	private static void HandleShowResult(ShowResult result)
	{
		if (result == ShowResult.Finished)
		{
			interface_controller.Instance.unlockFromAds();
		}
		
		// controls.cs ignores every touch while onAds is set
		interface_controller.Instance.onAds = false;
	}//end func
}//end class
