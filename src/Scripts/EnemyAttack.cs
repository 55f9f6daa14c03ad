/*
 * Melee attack for an enemy. Entering a trigger named attackArea stops the parent's movement and,
 * half a second later, marks the player in range and sets IsAttacking. While in range, Update
 * accumulates time and every timeBetweenAttacks seconds damages the player unless the enemy is
 * dead or down. Leaving the trigger reverses this; once player health or fuel reaches zero the
 * component disables itself.
 */
using UnityEngine;

public class EnemyAttack : MonoBehaviour
{
    public float timeBetweenAttacks = 0.5f;
    public int attackDamage = 10;


    Animator anim;
    GameObject player;
    PlayerHealth playerHealth;
    EnemyHealth enemyHealth;
    EnemyMovement enemyMovement;
    PlayerFuel playerFuel;
    bool playerInRange;
    float timer;


    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerFuel = player.GetComponent<PlayerFuel>();
        playerHealth = player.GetComponent<PlayerHealth>();
        enemyMovement = GetComponentInParent<EnemyMovement>();
        enemyHealth = GetComponentInParent<EnemyHealth>();
        anim = transform.parent.GetComponentInChildren<Animator>();
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.name == "attackArea")
        {
            enemyMovement.enabled = false;
            Invoke("FirstTimeDelay", 0.5f);
        }
    }

    void FirstTimeDelay()
    {
        playerInRange = true;
        anim.SetBool("IsAttacking", true);
    }
    void OnTriggerExit(Collider other)
    {
        if (other.name == "attackArea")
        {
            playerInRange = false;
            anim.SetBool("IsAttacking", false);
            enemyMovement.enabled = true;
            CancelInvoke();
        }
    }

    /// <summary>
    /// EnemyHealth calls this when the enemy is knocked down; it drops a pending delay and the
    /// attack animation but leaves playerInRange and movement unchanged.
    /// </summary>
    public void Cancel()
    {
        CancelInvoke();
        anim.SetBool("IsAttacking", false);
    }


    void Update()
    {

        if (enemyHealth.currentHealth <= 0){
            CancelInvoke();
            return;
        }
        if (playerInRange)
        {
            timer += Time.deltaTime;
        }


        // timer keeps its value after exit, so leftover time counts toward the next attack.
        if (timer >= timeBetweenAttacks && playerInRange && enemyHealth.currentHealth > 0 && !anim.GetBool("IsDown"))
        {
            Attack();
        }

        if (playerHealth.currentHealth <= 0 || playerFuel.currentFuel <= 0)
        {
            anim.SetTrigger("PlayerDead");
            Cancel();
            GetComponent<EnemyAttack>().enabled = false;
        }
    }

    void Attack()
    {
        timer = 0f;
        if (playerHealth.currentHealth > 0)
        {
            playerHealth.TakeDamage(attackDamage);
        }

    }
}
