using UnityEngine;

public class radialShooter : MonoBehaviour
{
    public float shootTimer;
    public float lastShotTime;
    public int strength;
    public GameObject projectile;
    public bool bossTurret;
    public float speed;
    public Vector3 spinDirection;

    // Use this for initialization
    void Start ()
    {
     
	}
	
	// Update is called once per frame
	void Update ()
    {
        // A larger shootTimer means faster fire: the gap is 30 / shootTimer seconds, so a value of
        // 15 fires every 2 seconds. A shootTimer of 0 gives an infinite gap
        // and the turret never fires.
        if (Time.time > lastShotTime + (30 / shootTimer))
        {
            lastShotTime = Time.time;

            if (bossTurret == true)
            {
                // Boss turrets turn only on the frames they fire, so the turn per shot depends on
                // that frame's deltaTime.
                transform.Rotate(spinDirection * speed * Time.deltaTime);
                TurretFireProjectile();
            }

            else
            {
                FireProjectile();
            }
        }
    }
    //****************************FOR THE MINIONS**********************************************//
    void FireProjectile()
    {
        GameObject projectileClone = (GameObject)Instantiate(projectile, transform.position, transform.rotation);
        projectileClone.GetComponent<Rigidbody2D>().AddForce(transform.up * 18);
        AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SmallShotSound"), transform.position, 1.25f);
        // Damage is set after Instantiate, which overrides the prefab value; a bouncy projectile
        // still adds its level bonus in Start after this.
        projectileClone.GetComponent<projectile>().damage = strength;
    }

    void TurretFireProjectile()
    {
        GameObject projectileClone = (GameObject)Instantiate(projectile, transform.position, transform.rotation);
        projectileClone.GetComponent<Rigidbody2D>().AddForce(transform.up * 18);
        AudioSource.PlayClipAtPoint((AudioClip)Resources.Load("SmallShotSound"), transform.position, 0.5f);
        projectileClone.GetComponent<projectile>().damage = strength;
    }
}
