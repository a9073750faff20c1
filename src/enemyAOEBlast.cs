/*
 * Blast trigger that destroys each wall it touches, with particles and a sound. It then has the
 * AstarPath graph updated over its own collider's bounds.
 */
using UnityEngine;

public class enemyAOEBlast : MonoBehaviour {

    public GameObject floorReplacement;
    public GameObject breakParticles;
    public Collider2D myBounds;
    public bool rescan;

    // Use this for initialization
    void Start () {
        myBounds = GetComponent<Collider2D>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.CompareTag("Wall"))
        {

            Instantiate(breakParticles, other.transform.position,Quaternion.identity);
            AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("ExplodingEnv"),transform.position, 0.2F);
            // Flags Update to rebuild pathfinding over myBounds, so routes can pass where the wall
            // stood.
            rescan = true;
            Destroy(other.gameObject);
   
        }
   
    }

	// Update is called once per frame
	void Update () {

        if (rescan)
        {
            AstarPath.active.UpdateGraphs(myBounds.bounds);
        }

    }
}
