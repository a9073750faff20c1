using UnityEngine;

public class escapeCollision : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other) //kill everything you touch if you escaped on a ladder!
	{
		//If it hits an enemy:
		if (other.CompareTag ("Enemy")) {

			// The 9999 damage still goes through the crit roll, so it can land as 14998. Either
			// way it kills anything with less health.
			other.GetComponent<EnemyStuff>().EnemyHit(9999);
		}

		if (other.CompareTag ("EnemyNest")) {

			// enemyNest takes damage through its own EnemyHit.
			other.GetComponent<enemyNest> ().EnemyHit (9999);
		}

		// Chunks the escape touches are removed with a pop effect.
		if (other.CompareTag ("EnemyChunks")) {

			GameObject spawnEffect = Resources.Load ("ChunkPop") as GameObject;

			GameObject spawnedEffect = (GameObject)Instantiate (spawnEffect, other.transform.position, Quaternion.Euler (-90, 0, 0));
			Destroy (other.gameObject);
		}
	}
}
