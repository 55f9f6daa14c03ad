/*
 * Chases the player with the NavMeshAgent each frame while both are alive and the animator's
 * IsDown is false. A ray along the forward axis, up to atstumas units on the Shootable layer,
 * picks the speed: hitting attackArea switches to runSpeed and the running animation, hitting
 * anything else to walkSpeed; no hit keeps the current speed.
 */
using UnityEngine;


public class EnemyMovement : MonoBehaviour
{

    Ray shootRay;
	RaycastHit shootHit;
	int shootableMask;


    public float walkSpeed = 1f;
    public float runSpeed = 3.5f;
    public float atstumas = 8f;

    Transform player;
    PlayerHealth playerHealth;     
    EnemyHealth enemyHealth;       
    UnityEngine.NavMeshAgent nav;               
    Animator anim;


    void Awake()
    {
        shootableMask = LayerMask.GetMask("Shootable");
        player = GameObject.FindGameObjectWithTag("Player").transform;
        playerHealth = player.GetComponent<PlayerHealth>();
        enemyHealth = GetComponent<EnemyHealth>();
        nav = GetComponent<UnityEngine.NavMeshAgent>();
        anim = GetComponentInChildren<Animator>();
    }

    void Update()
    {
        if (enemyHealth.currentHealth > 0 && playerHealth.currentHealth > 0)
        {


            if (enemyHealth.currentHealth > 0 && playerHealth.currentHealth > 0 && !anim.GetBool("IsDown"))
            {
                // The attack scripts switch this agent off while they attack, and EnemyHealth
                // while knocked down; no destination is set then.
                if (nav.enabled)
                {
                    shootRay.origin = transform.position;
                    shootRay.direction = transform.forward;
					if (Physics.Raycast(shootRay, out shootHit, atstumas, shootableMask))
					{
                        if (shootHit.collider.name == "attackArea")
                        {
                            anim.SetBool("IsRunning", true);
                            nav.speed = runSpeed;
                        }
                        else{ anim.SetBool("IsRunning", false); nav.speed = walkSpeed; }
					}

                    nav.enabled = true;
                    nav.SetDestination(player.position);
                }
            }
            else
            {
                nav.enabled = false;
            }
        }
        else
        {
            // Once either side is dead, the component disables itself and stops updating.
            GetComponent<EnemyMovement>().enabled = false;
        }
    }
}
