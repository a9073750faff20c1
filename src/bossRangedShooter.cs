/*
 * Boss part that shoots at the Player within shootRange every 30 / shootTimer seconds, with the
 * same cooldown check in both branches. A normal shooter calls FireProjectile directly; a
 * boss004Turret only sets the shoot trigger on the parent Animator found in Start and fires
 * nothing itself.
 */
using UnityEngine;

public class bossRangedShooter : MonoBehaviour {
    public GameObject projectile;
    public float distance;
    public float shootTimer;
    public float shootRange = 4f;
    public float lastShotTime;
	public bool boss004Turret;
	public Animator anim;
	public GameObject target;
		
		void Start () {
		    target=GameObject.Find("Player");
			if (boss004Turret) {
				anim = GetComponentInParent<Animator> ();
            } 
        }

    void Update () {
		distance = Vector3.Distance (transform.position, target.transform.position);
		if (boss004Turret == false) {
				if (distance <= shootRange && Time.time > lastShotTime + 30 / shootTimer) {
						lastShotTime = Time.time;			
						FireProjectile ();	
				}
		} else {
			if (distance <= shootRange && Time.time > lastShotTime + 30 / shootTimer) {
				lastShotTime = Time.time;	
				anim.SetTrigger ("shoot");
            }
        }
    }

    public void FireProjectile(){
	  // The player is looked up again by tag into a local that hides the field, so no shot is made
	  // when no tagged player exists.
	  GameObject target = GameObject.FindGameObjectWithTag("Player");	
      if (target != null) {
        GameObject proj = (GameObject)Instantiate (this.projectile);
        proj.transform.position = transform.position;
        AudioSource.PlayClipAtPoint ((AudioClip)Resources.Load ("SmallShotSound"), transform.position, 0.45f);
        Vector2 direction = (Vector2)target.transform.position - (Vector2)proj.transform.position;
        // Damage is read from the parent BossStuff's strength on every shot, so changes to it
        // apply to the next projectile.
        proj.GetComponent<projectile> ().damage = GetComponentInParent<BossStuff> ().strength;
        StartCoroutine (proj.GetComponent<projectile> ().SetDirection (direction));
            }
        }
}
