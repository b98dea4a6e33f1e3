/*
 * Keeps one loader object alive across scene loads: the first instance registers itself and
 * persists, and any later copy destroys its own game object in Awake.
 */
using UnityEngine;

public class Loader : MonoBehaviour
{
    private static Loader instance = null;
 
 	public static Loader Instance
    {
	    get { return instance; }
    }
 
    void Awake() 
    {
        if (instance != null && instance != this) 
        {
            Destroy(this.gameObject);
            return;
        } 
        else 
        {
            instance = this;
        }
     	DontDestroyOnLoad (gameObject);
    }
}
