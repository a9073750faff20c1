/*
 * Shakes this object's transform. Each trigger method records the current local position and
 * rotation, then sets a starting intensity and a per-frame decay. Update jitters the transform
 * around that origin until the intensity falls to zero, then snaps it back. Shaking runs only
 * while the "Shake" PlayerPrefs value is 0.
 */
using UnityEngine;

[System.Serializable]

//2D camera shake code. Call Shake() to set it off, CriticalShake() to set it off (more forcefully) or DeathShake() to set off really forcefully. Conside the shake_intensity and shake_decay values.

public partial class cameraShake : MonoBehaviour

{
	public cameraShake()
	{
		canShake = true;
	}
	public virtual void Awake ()
	{
	}
	
	public virtual void OnGUI ()
	{
	}
	
	public virtual void Update ()
	{
		// Read every frame, so a toggle takes effect at once; an unset key returns 0 and so
		// enables shaking.
		if (PlayerPrefs.GetInt("Shake") == 0)
		{
			canShake = true;
		}
		else
		{
			canShake = false;
		}
		if (canShake)
		{
			if (shake_intensity > 0)
			{
				transform.localPosition = originPosition + UnityEngine.Random.insideUnitSphere * shake_intensity;
				// Each quaternion component is offset by up to a fifth of the current intensity.
				transform.localRotation = new Quaternion(originRotation.x + UnityEngine.Random.Range(- shake_intensity, shake_intensity) * 0.2f, originRotation.y + UnityEngine.Random.Range(- shake_intensity, shake_intensity) * 0.2f, originRotation.z + UnityEngine.Random.Range(- shake_intensity, shake_intensity) * 0.2f, originRotation.w + UnityEngine.Random.Range(- shake_intensity, shake_intensity) * 0.2f);
				// Decay is per frame, so duration depends on frame rate: Shake's 0.05 minus 0.007
				// per frame stops after 8 frames.
				shake_intensity -= shake_decay;
			}
			// Not an else, so the reset happens in the same frame the intensity drops to zero, and
			// again on every idle frame.
			if (shake_intensity <= 0)
			{
				transform.localRotation = Quaternion.identity;
				// The reset ignores the recorded origin: x and y become 0 and z becomes -10.
				transform.localPosition = new Vector3(originPosition.x * 0, originPosition.y * 0, - 10f);
			}
		}
	}
	
	public virtual void ShakeToggle()
	{
		canShake = !canShake;
		// Stores 0 when shaking is enabled and 1 when disabled, matching Update's check.
		PlayerPrefs.SetInt("Shake", canShake ? 0 : 1);
	}
	
	public virtual void Shake()
	{
		shake_intensity = 0.05f;
		shake_decay = 0.007f;
		originPosition = transform.localPosition;
		originRotation = transform.localRotation;
	}
	
	public virtual void EnvShake()
	{
		shake_intensity = 0.015f;
		shake_decay = 0.007f;
		originPosition = transform.localPosition;
		originRotation = transform.localRotation;
	}
	
	public virtual void CriticalShake()
	{
		shake_intensity = 0.075f;
		shake_decay = 0.005f;
		originPosition = transform.localPosition;
		originRotation = transform.localRotation;
	}
	
	public virtual void DeathShake()
	{
		shake_intensity = 0.085f;
		shake_decay = 0.004f;
		originPosition = transform.localPosition;
		originRotation = transform.localRotation;
	}
	
	public virtual void Boss001IntroShake()
	{
		shake_intensity = 0.085f;
		// The smallest decay gives the longest shake, about 85 frames from 0.085.
		shake_decay = 0.001f;
		originPosition = transform.localPosition;
		originRotation = transform.localRotation;
	}
	public virtual void Main ()
	{
	}
}
