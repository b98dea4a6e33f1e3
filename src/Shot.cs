/*
 * Lets the player drag and fling the target. Pressing hides its sprite and starts dragging, and
 * Update pulls the follow point toward the pointer. Release shows the sprite again and pushes the
 * target against the drag direction with a force scaled by distance.
 */
using UnityEngine;

public class Shot : MonoBehaviour
{
	
	private bool canDrag;
	
	public GameObject target;
	
	public AudioClip fly;
	
	public AudioClip drag;
	
	private Vector2 mousePos;
	
	public Transform comparePos;
	
	public Transform comparePos_End;
	
	public Transform mouseFollow;
	
	public GameObject explosion;
	
	// Update is called once per frame
	void Update ()
	{
		if(GameTools.paused)
			return;
		
		Vector2 mousePosition = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
		
		if(canDrag)
		{
			// A 10-unit step per frame makes the follower nearly snap to the pointer.
			mouseFollow.position  = Vector3.MoveTowards(mouseFollow.position,new Vector3(mousePosition.x,mousePosition.y,mouseFollow.position.z),10);
		}
	}
	
	private void OnMouseDown()
	{
		if(GameTools.paused)
			return;
			
		canDrag = true;
		target.audio.clip = drag;
		target.audio.Play();
		target.GetComponent<SpriteRenderer>().enabled = false;
	}
	
	private void OnMouseUp()
	{
		if(GameTools.paused)
			return;
			
		canDrag = false;
		target.collider2D.enabled = true;
		
		float dist = Vector3.Distance(comparePos.position,mouseFollow.position);
		
		target.GetComponent<SpriteRenderer>().enabled = true;
		
		// Releases under 0.2 units from the rest point only restore the collider and sprite.
		if(dist < .2f)
			return;
		
		Vector3 dir = comparePos_End.position - comparePos.position;
		
		if(dir == Vector3.zero)
			return;
		
		target.rigidbody2D.gravityScale = 0.6f;
		
		// Force opposes dir: with comparePos_End 1 unit left of comparePos and dist 0.5, the push
		// is 150 to the right.
		target.rigidbody2D.AddForce(-dir * 300 * dist);
		target.audio.clip = fly;
		target.audio.Play();
	}
}
