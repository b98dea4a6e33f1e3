/*
 * Keeps one ad object alive across scenes by the same keep-first, destroy-duplicates pattern as
 * Loader, and requests a bottom-centered 320x50 banner in Start.
 */
using UnityEngine;

public class ShowAd : MonoBehaviour
{
	private static ShowAd instance = null;
 
 	public static ShowAd Instance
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
    
    void Start()
    {
        AdMobAndroid.createBanner("YOUR_ADMOB_AD_UNIT_ID", AdMobAndroidAd.phone320x50,AdMobAdPlacement.BottomCenter);
    }
}
