using UnityEngine;

public class PixelCamera : MonoBehaviour {

	public void ZoomSlow(){
	}
}
