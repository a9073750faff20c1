/*
 * Keeps one instance of this object across scene loads; duplicates destroy themselves in Awake.
 */
using UnityEngine;

public class playerUIKeep : MonoBehaviour {

	public static playerUIKeep instance = null; 

	void Awake () { 
		
		if (instance == null) {
			
			instance = this; 
			
		} else if (instance != this) {

			Destroy(gameObject);    
		}
		
		DontDestroyOnLoad(gameObject);
		
	}
}
