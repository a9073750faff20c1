/*
 * Declares cameraShake's fields: a shake switch, intensity, decay, and an origin position and
 * rotation.
 */
using UnityEngine;

public partial class cameraShake
{
	public bool canShake;
	public float shake_intensity;
	public float shake_decay;
	public Vector3 originPosition;
	public Quaternion originRotation;
}
