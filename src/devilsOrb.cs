/*
 * Circles the assigned player while spinning on its own axis, both at speed degrees per second. It
 * sends its damage to any Enemy, EnemyNest or Boss it touches.
 */
using UnityEngine;

public class devilsOrb : MonoBehaviour {

    public GameObject player;

    public float speed;
    public int damage;

    void OnTriggerEnter2D(Collider2D other)
    {

        //enemy is hit
        //damages enemy with damage variable

        if (other.CompareTag("Enemy") ||
                other.CompareTag("EnemyNest") ||
                    other.CompareTag("Boss"))
        {
            print("ENEMY HIT");

            print("attack strength sent :  " + damage);
            other.SendMessage("EnemyHit", damage, SendMessageOptions.DontRequireReceiver);

        }


    }

    void Update()
    {

        // Recomputed each frame as a third of totalAttack using integer division, so a totalAttack
        // of 100 gives 33 damage.
        damage = player.GetComponent<PlayerMovement>().totalAttack / 3;

        OrbitAround();
 
        transform.Rotate(Vector3.forward * speed * Time.deltaTime);

    }

    void OrbitAround()
    {
        transform.RotateAround(player.transform.position, Vector3.forward, speed * Time.deltaTime);
    }

}
