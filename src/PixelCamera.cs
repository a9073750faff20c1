using UnityEngine;

// The main camera's zoom: critical hits send ZoomSlow, and the view closes in a little and eases
// back out.
public class PixelCamera : MonoBehaviour {

	public Camera cam;
	public float zoomAmount = 0.1f;	// part of the size taken off
	public float zoomTime = 0.2f;	// seconds to ease back

	private float normalSize;
	private float zoomTimer;

	void Awake(){
		cam = GetComponent<Camera>();
		normalSize = cam.orthographicSize;
	}

	void Update(){
		if (zoomTimer > 0){
			zoomTimer = Mathf.Max(zoomTimer - Time.deltaTime, 0);
			cam.orthographicSize = normalSize * (1 - zoomAmount * zoomTimer / zoomTime);
		}
	}

	public void ZoomSlow(){
		zoomTimer = zoomTime;
		cam.orthographicSize = normalSize * (1 - zoomAmount);
	}
}
