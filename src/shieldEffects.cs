using UnityEngine;
using System.Collections;

/// <summary>
/// Pulses the shield larger for 0.1 seconds when a projectile hits it.
/// </summary>
public class shieldEffects : MonoBehaviour {

	public Transform originalScale;


	//bumped...
	public bool shieldBumped;
	public AudioClip shieldHit;
	// Use this for initialization
	void Start () {
	
		// The fixed scale is applied to the originalScale transform, which is not necessarily this
		// object's transform.
		originalScale.localScale = new Vector3(5.10179f, 5.5f, 5.10179f);

		shieldHit = Resources.Load ("Shield_Hit")as AudioClip;
	}//Start...
	
	// Update is called once per frame
	void Update () {

		if(!shieldBumped){
			originalScale.localScale = new Vector3(5.10179f, 5.5f, 5.10179f);
		}
	}//Update...

	void OnTriggerEnter2D(Collider2D other){

		//shield hit...
		if(other.CompareTag("Projectile")){
			shieldBumped = true;
			StartCoroutine(ChangeScale());
		}

	}

	IEnumerator ChangeScale(){

		transform.localScale += new Vector3(0.5f, 0.5f, 0.5f);
		AudioSource.PlayClipAtPoint(shieldHit, transform.position, 0.35f);
		// The flag is cleared after the wait, so Update leaves the pulse alone until it is undone.
		yield return new WaitForSeconds(0.1f);
		transform.localScale -= new Vector3(0.5f, 0.5f, 0.5f);
		shieldBumped = false;


	}

}//Class...
