/*
 * Makes an object bob without end: a coroutine eases it up by height and back to where it started,
 * and repeats.
 */
using UnityEngine;
using System.Collections;

public class Idle : MonoBehaviour
{
	public float height;
	
	public float speed;
	
	public float interpolationMax;
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(IdleAnimation());
	}
	
	private IEnumerator IdleAnimation()
	{
		// Both endpoints are captured once, so the bob stays anchored to the Start position.
		Vector3 to = transform.position + new Vector3(0,height,0);
		
		Vector3 from = transform.position;
		
		float tParam = 0;
		
		while(true)
		{
			// Each half ends once the step, growing by deltaTime times speed per frame, reaches
			// interpolationMax.
			tParam = Time.deltaTime * speed;
			
			while(tParam < interpolationMax)
	        {
			    transform.position = Vector3.Lerp(transform.position, to, tParam);
			    tParam += Time.deltaTime * speed;
			   	yield return null;
	        }
			
			tParam =  Time.deltaTime * speed;
			
			while(tParam < interpolationMax)
			{
				transform.position = Vector3.Lerp(transform.position, from, tParam);
				tParam += Time.deltaTime * speed;
				yield return null;
			}
			yield return null;
		}
	}
}
