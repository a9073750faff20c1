using UnityEngine;
using UnityEngine.UI;

// Fades the screen out to the fade image's colour and back in. Kept with the ScoreKeeper across
// loads, so every new scene fades in.
public class Fading : MonoBehaviour {

	public Image fadeImage;			// covers the screen
	public float fadeSpeed = 0.8f;	// alpha per second
	public float alpha = 1.0f;		// 0 clear, 1 covered
	public int fadeDir = -1;		// 1 out, -1 in

	void Update () {
		alpha = Mathf.Clamp01(alpha + fadeDir * fadeSpeed * Time.deltaTime);
		Color c = fadeImage.color;
		fadeImage.color = new Color(c.r, c.g, c.b, alpha);
	}

	// Fades out (1) or in (-1); returns the seconds a whole fade takes.
	public float BeginFade(int direction){
		fadeDir = direction;
		return 1f / fadeSpeed;
	}

	void OnLevelWasLoaded(){
		BeginFade(-1);
	}
}
