/*
 * Handles a hit on the target. Unless grounded, a trigger contact disables the collider, plays
 * sound and vibration, frees and shows the explosion, and hides both bomb sprites. A coroutine
 * then adds a point, updates the text halfway through its animation, and reloads the scene.
 */
using UnityEngine;
using System.Collections;

public class WinTrigger : MonoBehaviour
{
	
	public bool isGrounded;
	
	public TextMesh scoreText;
	
	public TextMesh bestScoreText;
	
	public bool won;
	
	public GameObject explosion;
	
	public SpriteRenderer[] bomb_cockroach;
	
	public GameObject[] backgrounds;
	// Use this for initialization
	void Start ()
	{
		scoreText.text = GameTools.score.ToString();
		
		bestScoreText.text = GameTools.bestScore.ToString();
	}
	
	private void OnTriggerEnter2D(Collider2D col)
	{
		if(isGrounded)
		{
			return;
		}
		// Disabling the collider first stops later contacts from counting the hit again.
		collider2D.enabled = false;
		won = true;
		audio.Play();
		
		try
		{
			Handheld.Vibrate();
		}
		catch
		{
			
		}
		// Unparenting keeps the explosion unaffected by later changes to this object's transform.
		explosion.transform.parent = null;
		explosion.SetActive(true);
		bomb_cockroach[0].enabled = false;
		bomb_cockroach[1].enabled = false;
		
		StartCoroutine(Replay());
		

		
	}
	
	private IEnumerator Replay()
	{
		GameTools.score ++;
		
		scoreText.animation.Play();
		
		yield return new WaitForSeconds(scoreText.animation.clip.length * 0.5f);
		
		scoreText.text = GameTools.score.ToString();
		
		yield return new WaitForSeconds(scoreText.animation.clip.length * 0.5f);

		
		Application.LoadLevel(Application.loadedLevel);
	}
}
