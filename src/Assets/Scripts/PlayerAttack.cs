/*
 * Applies the player's contact damage to enemies and removes certain other objects it touches.
 * Awake scales damagePerShot once from the saved strength and damage4 levels, and both trigger
 * callbacks then route enemy hits through Attack.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{
    public float damagePerShot = 20f;                  // The damage inflicted by each hit.

    ParticleSystem gunParticles;                    // Reference to the particle system.
    
    GarageManager gamemaster;

    void Awake()
    {
        gamemaster = GameObject.FindGameObjectWithTag("GM").GetComponent<GarageManager>();

        if (PlayerPrefs.GetInt("strength") > 0)
        {
            // Example: saved strength 2 with strengthPercentage[1] = 0.25 gives 20 * 1.25 = 25.
            damagePerShot *= 1 + gamemaster.strengthPercentage[PlayerPrefs.GetInt("strength") - 1];
        }

        if (PlayerPrefs.GetInt("damage4") > 0)
        {
            // Here the factor is used directly rather than as 1 plus it, so a factor below 1
            // lowers the damage.
            damagePerShot *= gamemaster.damagedStrengthPerc;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<EnemyHealth>() != null && !other.collider.isTrigger)
        {
            Attack(other.gameObject);
        }
        else if (other.gameObject.GetComponent<Disappear>() != null)
        {
            other.gameObject.GetComponent<Disappear>().DestroyImmediately();
        }
        else if (other.gameObject.GetComponent<Explosion>() != null)
        {
            other.gameObject.GetComponent<Explosion>().DestroyImmediately();
        }
    }
    
    void OnTriggerStay(Collider other)
    {
        // Unlike the entry check, continued contact also requires a non-kinematic rigidbody, and
        // it deals damage again on each physics step while it holds.
        if (other.gameObject.GetComponent<EnemyHealth>() != null && !other.collider.isTrigger && !other.rigidbody.isKinematic)
        {
            Attack(other.gameObject);
        }
    }

    void Attack(GameObject enemy)
    {
        EnemyHealth enemyHealth = enemy.GetComponent<EnemyHealth>();

        if (enemyHealth != null)
        {
            // Damage lands only while the enemy's first child is active; Death deactivates that
            // child on every tagged monster.
            if (enemy.transform.GetChild(0).gameObject.activeSelf)
            {
                enemyHealth.TakeDamage(damagePerShot);
            }
        }
    }
}
