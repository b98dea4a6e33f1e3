// Stand-ins for the plug-ins (NGUI, Google Play Games sign-in, Facebook sharing, AdMob): each call prints
// its arguments.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UI2DSprite : MonoBehaviour
{
	public Sprite sprite2D;
}

public enum GPGLeaderboardTimeScope { AllTime }

public static class PlayGameServices
{
	// False until the service has said that authentication succeeded.
	public static bool signedIn;

	public static void enableDebugLog(bool shouldEnable) { Debug.Log("PlayGameServices.enableDebugLog(" + shouldEnable + ")"); }
	public static bool isSignedIn() { return signedIn; }
	public static void authenticate() { Debug.Log("PlayGameServices.authenticate()"); }
	public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope) { Debug.Log("PlayGameServices.showLeaderboard(" + leaderboardId + ", " + timeScope + ")"); }
}

public static class GPGManager
{
	public static Action<string> authenticationSucceededEvent;

	// The sign-in service's answer, given by the host or a test.
	public static void authenticationSucceeded(string playerId)
	{
		PlayGameServices.signedIn = true;
		authenticationSucceededEvent?.Invoke(playerId);
	}
}

public static class FacebookAndroid
{
	public static void showFacebookShareDialog(Dictionary<string, object> parameters) { Debug.Log("FacebookAndroid.showFacebookShareDialog(" + string.Join(", ", parameters) + ")"); }
}

public enum AdMobAndroidAd { phone320x50 }

public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroid
{
	public static void createBanner(string adUnitId, AdMobAndroidAd adType, AdMobAdPlacement placement) { Debug.Log("AdMobAndroid.createBanner(" + adUnitId + ", " + adType + ", " + placement + ")"); }
}
