/*
 * Its Start is empty, so attaching it adds no behavior.
 */
using UnityEngine;

public class UDID : MonoBehaviour
{
	void Start ()
	{
	}
}
