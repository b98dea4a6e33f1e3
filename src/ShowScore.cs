/*
 * Fills the end screen's labels from the run's score and the saved best; a higher score is saved
 * and shows the new-high-score marker.
 */
using UnityEngine;

public class ShowScore : MonoBehaviour
{
	
	public UILabel score;
	public UILabel bestScore;
	public UILabel gameBestScore;
	
	public GameObject newHighScore;

	// Use this for initialization
	void Start ()
	{
		int high = PlayerPrefs.GetInt("BestScore",0);
		score.text = "Score: " + GameTools.score;
		
		// Strictly greater, so a tie shows the stored value and saves nothing.
		if(GameTools.score > high)
		{
			bestScore.text = "Best Score: " + GameTools.score;
			
			gameBestScore.text = GameTools.score.ToString();
			
			PlayerPrefs.SetInt("BestScore",GameTools.score);
			PlayerPrefs.Save();
			newHighScore.SetActive(true);
		}
		else
		{
			bestScore.text = "Best Score: " + high;
			gameBestScore.text = high.ToString();
		}
	}
}
