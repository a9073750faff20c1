/*
 * Start and Update are empty, so this component adds no behaviour.
 */
using UnityEngine;

public class boss001AbilityVolume : MonoBehaviour {
    
	void Start () {
		
	}

		void Update () {
		
	}
}
