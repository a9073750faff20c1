/*
 * Hides the player sprite while a respawn is in progress. BeginRespawn and EndRespawn set the
 * respawning flag here and on PlayerMovement. While the flag is set, Update hides the sprite and
 * deactivates CF2-Rig every frame; EndRespawn turns the rig back on.
 */
using UnityEngine;

public class respawnObject : MonoBehaviour {

	[Header("Starting Animations")]
	public bool respawning;
	public GameObject CFRig;
	public GameObject player;
	public GameObject camShake;

	private void OnLevelWasLoaded(){
		CFRig = GameObject.Find ("CF2-Rig");
		player = GameObject.Find("Player");
		// The sprite is hidden on every load; if respawning is false, the next Update shows it
		// again.
		player.GetComponent<SpriteRenderer>().enabled = false;
	}
	// Use this for initialization
	void Start () {
		CFRig = GameObject.Find("CF2-Rig");
		player = GameObject.Find("Player");
		player.GetComponent<SpriteRenderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {

		if(respawning){
			CFRig.SetActive(false);
			player.GetComponent<SpriteRenderer>().enabled = false;
		}else{
			player.GetComponent<SpriteRenderer>().enabled = true;
		}
	}//Update...

	public void BeginRespawn(){
		respawning = true;
		player.GetComponent<PlayerMovement>().respawning = true;
	}//Start Respawn...

	public void EndRespawn(){
		respawning = false;
		player.GetComponent<PlayerMovement>().respawning = false;
		CFRig.SetActive(true);
	}//End respawn...

	public void ImpactShake(){
		AudioSource.PlayClipAtPoint(Resources.Load("RespawnImpact") as AudioClip, transform.position, 0.15f);
		// DontRequireReceiver means no error is raised if nothing on camShake handles EnvShake.
		camShake.SendMessage("EnvShake", SendMessageOptions.DontRequireReceiver);
	}
}//Class...
