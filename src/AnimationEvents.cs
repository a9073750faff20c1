/*
 * Spawns footstep effects at the right or left foot marker when RightStep or LeftStep runs,
 * picking them from flags on the PlayerMovement that Start fetches from the same object. Stepping
 * in blood gives a bloody footprint and blood particle with no sound; otherwise a plain step
 * particle and footstep clip play; the flame relic adds a flame footprint on top of either.
 */
using UnityEngine;

/// <summary>
/// Used for playing Animation Events to avoid a spike when instantiating new objects.
/// </summary>
public class AnimationEvents : MonoBehaviour {

	public GameObject rightStep;
	public GameObject leftStep;
	public GameObject stepParticle;
	public GameObject bloodStepParticle;
	public GameObject bloodyFootprint;
	public GameObject flameStepFootPrint;
	public  bool stepOnFire = false;
	public PlayerMovement playerMovement;

	// Use this for initialization
	void Start () {
		playerMovement = GetComponent<PlayerMovement> ();
	}
	
	// Update is called once per frame
	void Update () {
		// The flag is only ever set to true here; nothing in this class clears it.
		if (playerMovement.hasFlamestepRelic == true) {
			stepOnFire = true;
		}
	}

	void RightStep() {
		if (playerMovement.steppedInBlood == true) {
			Instantiate (bloodyFootprint, rightStep.transform.position, Quaternion.identity);
			Instantiate(bloodStepParticle, rightStep.transform.position, Quaternion.identity);
		} else {
			Instantiate(stepParticle, rightStep.transform.position, Quaternion.identity);
			// The clip is loaded from Resources by name on every step and plays at volume 0.15 at
			// this object's position, not the foot's.
			AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("FootStep"), transform.position, 0.15f);
		}

		if (playerMovement.hasFlamestepRelic == true)
			Instantiate (flameStepFootPrint, rightStep.transform.position, Quaternion.identity);
	}

	void LeftStep() {
		if (playerMovement.steppedInBlood == true) {
			Instantiate (bloodyFootprint, leftStep.transform.position, Quaternion.identity);
			Instantiate(bloodStepParticle, leftStep.transform.position, Quaternion.identity);
		} else {
			Instantiate(stepParticle, leftStep.transform.position, Quaternion.identity);
			AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("FootStep"), transform.position, 0.15f);
		}

		if (playerMovement.hasFlamestepRelic == true)
			Instantiate (flameStepFootPrint, leftStep.transform.position, Quaternion.identity);
	}
}
