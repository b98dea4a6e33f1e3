using UnityEngine;

public class DetectTheEnd : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D col){
		// Only contact with a Dragon-tagged object pauses play and shows game over.
		if(col.gameObject.CompareTag("Dragon")){
			GameTools.paused = true;
			GameObject.Find ("BOMB").GetComponent<Character>().ShowGameOverWindow ();
		}
	}
}
