// Stand-in for the ad SDK's AdsScript, which is not rebuilt: the calls the scripts make, and no ad.

public static class AdsScript {
	public static void RemoveCenterBanner() { }
	public static void ShowBottomLeftBanner() { }
	public static void ShowTopRightBanner() { }
	public static void RemoveTopRightBanner() { }
	public static void ShowStartApp() { }
	public static void ShowCenterBanner() { }
	public static void ShowAdmob() { }
	public static void ShowAdOnLevelCompleteOrPause() { }
	public static void ShowBottomRightBanner() { }
	public static void RemoveBottomRightBanner() { }
	public static void ShowAdOnLevelFail() { }
}
