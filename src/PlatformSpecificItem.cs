/*
 * Deactivates its own GameObject on wake and again in Start.
 */
using UnityEngine;

public class PlatformSpecificItem : MonoBehaviour
{

	// Use this for initialization
	void Awake()
	{
		this.gameObject.SetActive( false );
	}

	void Start()
	{
		this.gameObject.SetActive( false );
	}
}
