/*
 * Damage volume that hurts the player on contact. Its strength comes from a parent EnemyStuff plus
 * a level bonus fixed at Start. The freeze, AOE blast and damage-over-time flags each add a
 * level-scaled bonus. The zwarmbee blast instead deals a fixed 175 to the player and double the
 * player's totalAttack to a boss.
 */
using UnityEngine;

public class enemyAttackVolume : MonoBehaviour {

    public int attackStrength;

    public bool AOEBlast;
    public bool AOEDOT;
    public bool zwarmbeeAOEBlast;
    public bool freezeAttack;
    int levelBonus;

    void OnTriggerEnter2D(Collider2D other)
    {
        //player is hit
        if (zwarmbeeAOEBlast == false)
        {
            if (other.CompareTag("Player"))
            {
                // PlayerHit is called directly, so any object tagged Player must carry
                // PlayerMovement.
                other.GetComponent<PlayerMovement>().PlayerHit(attackStrength);

                //if enemy freezes player
                if (freezeAttack)
                {
                    print("Player frozen!");
                    // DontRequireReceiver means no error is raised if nothing handles
                    // PlayerFrozen.
                    other.SendMessage("PlayerFrozen",SendMessageOptions.DontRequireReceiver);
                }


            }
        }


        if (zwarmbeeAOEBlast)
        {
            if (other.CompareTag("Boss"))
            {
                // Overwrites attackStrength on each boss hit; a player with totalAttack 50 deals
                // 100 to the weak spot.
                attackStrength = GameObject.Find("Player").GetComponent<PlayerMovement>().totalAttack*2;

                other.GetComponent<BossWeakspot>().EnemyHit(attackStrength);
            }

            if (other.CompareTag("Player"))
            {
                other.GetComponent<PlayerMovement>().PlayerHit(175);
            }

        }


    }


    // Use this for initialization
    void Start () {

        if (transform.parent != null)
        {
            attackStrength = GetComponentInParent<EnemyStuff>().enemyStrength;
        }
    
	
        //wanted dynamic attack based on level

        if (freezeAttack)
        {
            // The freeze bonus is 6 per level up to level 15, for example 60 at level 10, then a
            // flat 100 from level 16 on.
            if (ScoreKeeper.level <= 15)
            {
                attackStrength += ScoreKeeper.level * 6;
            }

            if (ScoreKeeper.level > 15)
            {
                attackStrength += 100;
            }
            
           
        }

        if (AOEBlast)
        {
            // The AOE blast bonus is 12 per level, reaching 180 at level 15, then a flat 200.
            if (ScoreKeeper.level <= 15)
            {
                attackStrength += ScoreKeeper.level * 12;
            }
            if (ScoreKeeper.level > 15)
            {
                attackStrength += 200;
            }
           
        }

        if (AOEDOT)
        {
            // The damage-over-time bonus is 2 per level, reaching 30 at level 15, then a flat 45.
            if (ScoreKeeper.level <= 15)
            {
                attackStrength += ScoreKeeper.level * 2;
            }
            if (ScoreKeeper.level > 15)
            {
                attackStrength += 45;
            }
        }


        if (zwarmbeeAOEBlast)
        {
            attackStrength = 175;
        }

        if (transform.parent != null)
        {
            // Stores the bonus above the parent's base. For example, base 20 with AOEBlast at
            // level 10 gives 140, so levelBonus is 120. Volumes without a parent keep a levelBonus
            // of 0 and a fixed strength.
            levelBonus = attackStrength - GetComponentInParent<EnemyStuff>().enemyStrength;
        }
    }

    void Update()
    {
        //enemy attack strength

        if (transform.parent != null)
        {
            // Parented volumes follow the parent's strength every frame, keeping the level bonus
            // from Start.
            attackStrength = GetComponentInParent<EnemyStuff>().enemyStrength + levelBonus;
        }
    }


}
