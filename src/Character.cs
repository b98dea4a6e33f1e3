/*
 * Shows the game-over window this component holds, by activating it.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
	public GameObject gameOverWindow;
	
	public void ShowGameOverWindow ()
	{
		gameOverWindow.SetActive(true);
	}
}
