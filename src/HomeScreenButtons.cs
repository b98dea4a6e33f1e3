/*
 * Drives the home menu's buttons. It loads the saved best score on start. Play and About hide the
 * menu, show the loader and begin loading scene 1. The other handlers open the leaderboard
 * (signing in first if needed), post a share dialog, open the store page, or toggle sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomeScreenButtons : MonoBehaviour
{

	public GameObject loader;
	
	public GameObject menu;

	// Use this for initialization
	void Start ()
	{
		ChangeScreen.currentIndex = 0;
		
		GameTools.bestScore = PlayerPrefs.GetInt("BestScore",0);
		
		PlayGameServices.enableDebugLog(true);
	}
	
	public void Play()
	{
		
		// A Tutorial preference still at its "*" default means none is stored, so the game starts
		// paused with dragons frozen.
		if(PlayerPrefs.GetString("Tutorial","*") == "*")
		{
			Debug.Log("Asasas");
			GameTools.paused = true;
			GameTools.moveDragons = false;
		}
		
		// Score is reset before the load begins, so the next scene reads zero.
		GameTools.score = 0;
		loader.SetActive(true);
		menu.SetActive(false);
		Application.LoadLevelAsync(1);
	}
	
	public void Leaderboard()
	{
		if(PlayGameServices.isSignedIn())
		{
			PlayGameServices.showLeaderboard ("YOUR_LEADERBOARD_ID", GPGLeaderboardTimeScope.AllTime);
		}
		else
		{
			PlayGameServices.authenticate();
			// Removing before adding leaves a single subscription even if the button is tapped
			// again before sign-in completes.
			GPGManager.authenticationSucceededEvent -= GPGManager_authenticationSucceededEvent;
			GPGManager.authenticationSucceededEvent += GPGManager_authenticationSucceededEvent;
		}
	}
	
	void GPGManager_authenticationSucceededEvent (string obj)
	{
		PlayGameServices.showLeaderboard ("YOUR_LEADERBOARD_ID", GPGLeaderboardTimeScope.AllTime);
	}
	
	void OnDestroy ()
	{
		// Unsubscribes so the static event holds no handler for this destroyed object.
		GPGManager.authenticationSucceededEvent -= GPGManager_authenticationSucceededEvent;
	}
	
	public void FB_Share()
	{
			Dictionary<string,object> dic = new Dictionary<string, object>();
			dic.Add("link","game.example");
			dic.Add("name","Exploding Dragons");
			dic.Add("picture","http://images.example/share.jpg");
			dic.Add("caption","Exploding Dragons");
			dic.Add("description","Dragons are invading and only one bomb stands between our survival or decimation. Make sure that the black bomb reaches its target.");
			FacebookAndroid.showFacebookShareDialog(dic);
	}
	
	public void About()
	{
		// Same path as Play, except pause and frozen dragons are set every time.
		GameTools.paused = true;
		GameTools.moveDragons = false;

		GameTools.score = 0;
		loader.SetActive(true);
		menu.SetActive(false);
		Application.LoadLevelAsync(1);
	}
	
	public void Rate()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game&hl=en");
	}
	
	public void Mute()
	{
		GameTools.mute = !GameTools.mute;
		// Requires an object named MainAudio with an audio source in the current scene.
		GameObject.Find("MainAudio").audio.volume = GameTools.mute ? 0 : 1;
	}
}
