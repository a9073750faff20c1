/*
 * The trigger child that picks seekingProjectile's homing target. On entering or staying, any
 * EnemyNest or Boss is taken, and an Enemy is taken only if its EnemyStuff.zwarmbee is false. A
 * zwarmbee Enemy, or any of those tags leaving the trigger, clears the target, and with several
 * overlaps the last callback wins.
 */
using UnityEngine;

public class soulShotTracker : MonoBehaviour {

	public Transform target;

	void OnTriggerEnter2D(Collider2D other){

		if(other.tag =="EnemyNest" || other.tag =="Boss"){
					target = other.gameObject.transform;
		}

		if(other.tag =="Enemy"){
			if(!other.gameObject.GetComponent<EnemyStuff>().zwarmbee){
				target = other.gameObject.transform;
			}else{
				target = null;
			}
		}

	}//OnTriggerEnter2D...

	void OnTriggerStay2D(Collider2D other){
	
		if(other.tag =="EnemyNest" || other.tag =="Boss"){
			target = other.gameObject.transform;
		}

		if(other.tag =="Enemy"){
			if(!other.gameObject.GetComponent<EnemyStuff>().zwarmbee){
				target = other.gameObject.transform;
			}else{
				target = null;
			}
		}


	}//OnTriggerStay2D...

	void OnTriggerExit2D(Collider2D other){
		if(other.tag =="Enemy" || other.tag=="EnemyNest" || other.tag=="Boss" ){
			target = null;
		}
	}//OnTriggerExit2D...

	// Update is called once per frame
	void Update () {



	}
}
