/*
 * Fires one projectile along this object's up axis at a fixed interval. Each shot's damage is the
 * strength of the BossStuff component on BossBody.
 */
using UnityEngine;

public class radialShooterBoss002 : MonoBehaviour
{
    public int bossStrength;
    public float shootTimer;
    public float lastShotTime;
    public GameObject projectile;

    // Use this for initialization
    void Start ()
    {
        // Read once here, so a later change to the boss's strength does not reach new shots.
        bossStrength = GameObject.Find("BossBody").GetComponent<BossStuff>().strength;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // The interval is 30 / shootTimer seconds, so 10 fires every 3 seconds.
        if (Time.time > lastShotTime + (30 / shootTimer))
        {
            lastShotTime = Time.time;
            FireProjectile();
        }
    }
    //****************************FOR THE SHORT RANGE RADIAL SHOOTER**********************************************//
    void FireProjectile()
    {
        GameObject projectileClone = (GameObject)Instantiate(projectile, transform.position, transform.rotation);
        projectileClone.GetComponent<Rigidbody2D>().AddForce(transform.up * 18);
        AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SmallShotSound"), transform.position, 1.25f);
        // Set after Instantiate, so it replaces any damage the projectile set in its own Awake.
        projectileClone.GetComponent<projectile>().damage = bossStrength;
    }
}
