using UnityEngine;

public class Fading : MonoBehaviour {

	public float BeginFade(int direction){
		return 0f;
	}
}
