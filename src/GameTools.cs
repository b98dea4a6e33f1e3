/*
 * Keeps game-wide state in static fields that the scene scripts share. It also provides two
 * helpers: one compares the magnitudes of two numbers, and a press coroutine scales a transform
 * toward a target size, eases it back, then runs a callback.
 */
using UnityEngine;
using System.Collections;

public class GameTools: MonoBehaviour
{
	public static int score;
	
	public static int bestScore;
	
	public static bool paused;
	
	public static float scale;
	
	public static bool moveDragons = true;
	
	public static bool mute;
	
	public static float AbsDifference(float value_1, float value_2)
	{
		// Signs are dropped before subtracting, so AbsDifference(-3, 5) gives |3 - 5| = 2.
		return Mathf.Abs (Mathf.Abs (value_1) - Mathf.Abs (value_2));
	}
	
	public delegate void ButtonAction ();
	
	public static IEnumerator Click (Transform scale_From, Vector3 scale_To, ButtonAction action, float scaleSpeed = 0.1f, float scaleMax = 1)
	{
		Vector3 currentScale = scale_From.localScale;
		
		float tParam = scaleSpeed;
				
		while(tParam < scaleMax)
        {
		    scale_From.localScale = Vector3.Lerp(scale_From.localScale, scale_To, tParam);
		    tParam += scaleSpeed;
		   	yield return null;
        }
		tParam =  scaleSpeed;
		
		while(tParam < scaleMax)
		{
			scale_From.localScale = Vector3.Lerp(scale_From.localScale, currentScale, tParam);
			tParam += scaleSpeed;
			yield return null;
		}
		
		
		// The callback runs only after both easing phases have finished.
		action();	
	}
	


}
