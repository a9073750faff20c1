/*
 * Explosion trigger that damages tagged targets according to its mode and, after breaking walls,
 * refreshes the A* pathfinding graph over its own collider bounds. Start caches the collider and,
 * for a soul explosion, sets strength to half the player's total attack. OnTriggerEnter2D applies
 * the hits and sets rescan, and Update then re-scans the graph on every frame while rescan is set.
 */
using UnityEngine;
using Pathfinding;

/// <summary>
/// Trigger volume spawned by an explosion. The flags pick one of three modes, and only the plain
/// mode hurts the player or adds level scaling.
/// </summary>
public class explosionVolume : MonoBehaviour {

	public GameObject floorReplacement;
	public GameObject breakParticles;
	public Collider2D myBounds;
	public int attackStrength;
	public bool rescan;
	public bool soulExplosion;
	public bool exitExplosion;
	void Start () {
		myBounds = GetComponent<Collider2D>();

		if (soulExplosion){
			// Example: a totalAttack of 75 gives 37, because integer division drops the remainder.
			attackStrength = GameObject.Find("Player").GetComponent<PlayerMovement>().totalAttack / 2;
		}
		
	}

	void OnTriggerEnter2D (Collider2D other){

		if (soulExplosion == false && exitExplosion == false){
			if (other.CompareTag("Wall")){
				Instantiate(breakParticles, other.transform.position, Quaternion.identity);
				AudioSource.PlayClipAtPoint (Resources.Load("ExplodingEnv") as AudioClip, transform.position, 0.4f);
				rescan = true;
				Destroy(other.gameObject);
			}

			if (other.CompareTag("Player")){
				// Level scaling differs by target: at level 3 the player takes attackStrength plus
				// 75, enemies plus 180, and nests plus 135.
				other.GetComponent<PlayerMovement>().PlayerHit(attackStrength + (ScoreKeeper.level * 25));
			}

			if (other.CompareTag("Enemy")){
				// Ghost enemies take no damage from the plain mode.
				if (!other.GetComponent<EnemyStuff>().ghost){
					other.GetComponent<EnemyStuff>().EnemyHit(attackStrength + (ScoreKeeper.level * 60));
				}
			}

			if (other.CompareTag("EnemyNest")){
				other.GetComponent<enemyNest>().EnemyHit(attackStrength + (ScoreKeeper.level * 45));
			}

			if (other.CompareTag("Boss")){

			}
		}

		if (soulExplosion){
			if (other.CompareTag("Enemy")){
				other.GetComponent<EnemyStuff>().EnemyHit(attackStrength);
			}
			if (other.CompareTag("EnemyNest")){
				other.GetComponent<enemyNest>().EnemyHit(attackStrength);
			}
		}

		if (exitExplosion){
			// In exit mode the sound plays on every trigger entry, whatever the other collider is.
			AudioSource.PlayClipAtPoint (Resources.Load("ExplodingEnv") as AudioClip, transform.position, 0.8f);
			if (other.CompareTag("Wall")){
				Instantiate(breakParticles, other.transform.position, Quaternion.identity);
				rescan = true;
				Destroy(other.gameObject);
			}
			if (other.CompareTag("Enemy")){
				other.GetComponent<EnemyStuff>().EnemyHit(attackStrength);
			}
		}
		
	}
	void Update () {
		if (rescan){
			AstarPath.active.UpdateGraphs(myBounds.bounds);
		}
	}
	void OnDestroy(){
	}
}
