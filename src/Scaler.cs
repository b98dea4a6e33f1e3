/*
 * Adapts an object to the screen's aspect ratio relative to its layout width and height, once, in
 * Awake or Start as chosen, then disables itself. It also stores the ratio in the static scale,
 * which TheDragon reads.
 */
using UnityEngine;

public class Scaler : MonoBehaviour
{
	public float edithorWidth;
	public float edithorHeight;
	public bool background;
	public bool both;
	public WhenToScale whenToScale;
	public static float scale;
	
	public float f;
	
	public bool button;
	
	public enum WhenToScale
	{
		OnAwake,
		OnStart
	}

	// Use this for initialization
	void Awake()
	{
		if(whenToScale == WhenToScale.OnAwake)
		{
			Scale();
		}
	}

	void Start ()
	{
		if(whenToScale == WhenToScale.OnStart)
		{
			Scale();
		}
	}
	
	void Scale()
	{
		float editorAspect = edithorWidth/edithorHeight;
		float screenAspect = (float)Screen.width/Screen.height;
		// f shrinks only on screens narrower than the layout: a 1.78 layout on a 1.33 screen gives
		// f = 0.75, whereas val exceeds 1 on wider screens.
		f = editorAspect < screenAspect ? 1 : screenAspect/editorAspect;
		float val = screenAspect/editorAspect;
		scale = val;
		// Branches are checked in order, so background wins over both and both over button; the
		// last branch moves only x.
		if(background)
		{
			transform.localScale = new Vector3(transform.localScale.x * val,transform.localScale.y,transform.localScale.z);
			transform.position = new Vector3(transform.position.x * val,transform.position.y);
		}
		else if(both)
		{
			transform.localScale = new Vector3(transform.localScale.x * val,transform.localScale.y * val,transform.localScale.z);
			transform.localPosition = new Vector3(transform.localPosition.x * val,transform.localPosition.y);
		}
		else if(button)
		{
			
			transform.localScale = new Vector3(transform.localScale.x * f,transform.localScale.y * f,transform.localScale.z);
			transform.localPosition = new Vector3(transform.localPosition.x * f,transform.localPosition.y);
		}
		else
		{
			transform.localPosition = new Vector3(transform.localPosition.x * val,transform.localPosition.y,transform.localPosition.z);
		}
		enabled = false;
	}
}
