/*
 * Shoot sends FireProjectile to shootPoint, ignored if nothing there handles it.
 */
using UnityEngine;

public class boss004Turret_animEvent : MonoBehaviour {
	public GameObject shootPoint;

	void Start () {
		
	}

	void Update () {
		
	}

	public void Shoot () {
		shootPoint.SendMessage ("FireProjectile", SendMessageOptions.DontRequireReceiver);
	}
}
