/*
 * Shifts this object 35 units right each time a 2D trigger contact begins.
 */
using UnityEngine;

public class MoveBackground : MonoBehaviour
{
	void OnTriggerEnter2D()
	{
		transform.position = transform.position + new Vector3(35,0);
	}
}
