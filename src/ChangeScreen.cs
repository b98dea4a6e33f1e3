using UnityEngine;

public class ChangeScreen : MonoBehaviour
{
	public static int currentIndex;
	
	public GameObject[] screens;
	
	// Use this for initialization
	void Start ()
	{
		// The pages show only while Play or About holds the level.
		if(GameTools.moveDragons)
		{
			gameObject.SetActive(false);
			return;
		}
		screens[currentIndex].SetActive(true);
	}
	
	public void Next()
	{
		screens[currentIndex].SetActive(false);
		currentIndex++;
		
		if(currentIndex < screens.Length)
		{
			screens[currentIndex].SetActive(true);
			return;
		}
		
		PlayerPrefs.SetString("Tutorial","Done");
		GameTools.paused = false;
		GameTools.moveDragons = true;
		gameObject.SetActive(false);
	}
}
