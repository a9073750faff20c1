/*
 * One second after Awake and then every shootTimer seconds, fires a copy of the projectile prefab
 * from this object toward the Player-tagged object, and leaves the aiming to the copy's own
 * projectile component.
 */
using UnityEngine;

public class ProjectileShooter : MonoBehaviour
{
    public GameObject projectile;
    public float shootTimer;

    void Awake()
    {
        // shootTimer is read only here, so changing it later does not change the repeat rate.
        InvokeRepeating("FireProjectile", 1, shootTimer);
    }
    
    // Update is called once per frame
    void Update ()
    {
    
    }

    void FireProjectile()
    {
        GameObject hero = GameObject.FindGameObjectWithTag("Player");

        if (hero != null)
        {
                // Player exists and is not null.
                GameObject projectileClone = Instantiate(projectile);
                projectileClone.transform.position = transform.position;
                

                // The offset is left raw because SetDirection normalizes it, so distance to the
                // player does not change the push.
                Vector2 direction = (hero.transform.position - projectileClone.transform.position);

                StartCoroutine(projectileClone.GetComponent<projectile>().SetDirection(direction));
        }
    }
}
