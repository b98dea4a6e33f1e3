/*
 * Moves a dragon right while it sways about its starting height along a sine of x; the main one
 * also gets a random drop and more speed at high scores.
 */
using UnityEngine;

public class TheDragon : MonoBehaviour
{
	public float speed;
	
	public bool main;
	
	private float startY;
	
	public float speed_Y = 0.25f;

	// Use this for initialization
	void Start ()
	{
		if(main)
		{
			transform.position += new Vector3(0,Random.Range(-3f * Scaler.scale ,0));
			
			if(GameTools.score > 30)
			{
				// Above 30, score 40 multiplies speed by 40 × 1.1 / 40 = 1.1.
				speed *= GameTools.score * 1.1f / 40;
			}
		}
		
		startY = transform.position.y;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!GameTools.moveDragons)
			return;
		
		transform.position = new Vector3(transform.position.x + Time.deltaTime * speed,startY + Mathf.Sin(transform.position.x) * speed_Y,transform.position.z);
	}
}
