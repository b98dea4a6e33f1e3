/*
 * Cycles a menu dragon's sprites one per frame, and puts it back at its start position when it
 * touches a collider named like direction.
 */
using UnityEngine;
using System.Collections;

public class MenuDragon : MonoBehaviour
{
	public string direction; 
	
	public Sprite[] sprites;
	
	private Vector3 startPos;
	
	private UI2DSprite sprite;
	
	// Use this for initialization
	void Start ()
	{
		sprite = GetComponent<UI2DSprite>();
		startPos = transform.position;
		StartCoroutine(SpriteAnimation());
	}
	
	private void OnTriggerEnter2D(Collider2D col)
	{
		if(col.name == direction)
		{
			transform.position = startPos;
		}
	}
	
	private IEnumerator SpriteAnimation()
	{
		
		// An empty sprite array skips the loop, so the coroutine ends.
		while (sprites.Length > 0)
		{
			for(int i = 0; i < sprites.Length;i++)
			{
				sprite.sprite2D = sprites[i];
				yield return null;
			}
		}
	}
}
