/*
 * Rotates this object about the z axis every frame so its local x axis points at the object tagged
 * Exit, which Start looks up once.
 */
using UnityEngine;

public class LookAt_2D : MonoBehaviour {
	public GameObject target;
	// Use this for initialization
	void Start () {
        target = GameObject.FindGameObjectWithTag("Exit");
	}

    void FixedUpdate()
    {
    }

    void Update()
    {
        Vector3 vectorToTarget = target.transform.position - transform.position;
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg  ;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }
}
