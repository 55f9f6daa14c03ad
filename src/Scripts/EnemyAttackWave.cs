/*
 * Area attack for an enemy. A ray along this object's forward axis, up to distanceToAttack plus a
 * per-enemy offset, latches hitCar when it hits a collider named attackArea; the timer then gates
 * one attack that freezes movement and navigation, restarts the attack animation and calls Attack
 * after preloadTime. Attack shows the wave object, damages the player inside explosionRadius and
 * pushes nearby rigidbodies outward, then clears every flag so the next attack needs a new ray
 * hit. EnemyHealth calls Cancel when the enemy is knocked down.
 */
using UnityEngine;

public class EnemyAttackWave : MonoBehaviour
{
    public int attackDamage = 10;
    public float timeBetweenWaves = 2f;
    public float distanceToAttack = 9;

    public float preloadTime;

    public float explosionStrength;
    public float explosionRadius;

    /// <summary>
    /// True suspends ray casting until Attack or Cancel resets it; being public, it can also be set
    /// from the inspector.
    /// </summary>
    public bool hitCar;

    public GameObject wave;
    private SoundPlay soundPlay;
    public AudioClip attackSound;

    Ray shootRay;
    RaycastHit shootHit;
    int shootableMask;
    UnityEngine.NavMeshAgent enemyNav;
    float timer;
    bool finished;
    Animator anim;
    GameObject player;
    PlayerFuel playerFuel;
    PlayerHealth playerHealth;
    EnemyHealth enemyHealth;
    EnemyMovement enemyMovement;
    private float random;

    void Awake()
    {
        // Starting at timeBetweenWaves lets the first attack begin on the frame after the ray
        // hits.
        timer = timeBetweenWaves;
        random = Random.Range(-3f, 3f);
        shootableMask = LayerMask.GetMask("Shootable");
        player = GameObject.FindGameObjectWithTag("Player");
        playerFuel = player.GetComponent<PlayerFuel>();
        playerHealth = player.GetComponent<PlayerHealth>();
        enemyMovement = GetComponentInParent<EnemyMovement>();
        enemyHealth = GetComponentInParent<EnemyHealth>();
        anim = transform.parent.GetComponentInChildren<Animator>();
        enemyNav = GetComponentInParent<UnityEngine.NavMeshAgent>();
        soundPlay = (GameObject.FindGameObjectWithTag("Sounds")).GetComponent<SoundPlay>();
    }
    void Update()
    {
        if (Vector3.Distance(transform.position, player.transform.position) < 2f) { timer = timeBetweenWaves; }
        // Player health is not part of this gate; Attack checks it before doing anything.
        if (!enemyHealth.isDown && enemyHealth.currentHealth > 0)
        {
            if (hitCar)
            {
                timer += Time.deltaTime;
                if (timer >= timeBetweenWaves && enemyHealth.currentHealth > 0 && !anim.GetBool("IsDown") && !finished)
                {
                    finished = true;
                    timer = 0f;
                    anim.SetBool("IsAttacking", true);
                    enemyMovement.enabled = false;
                    enemyNav.enabled = false;
                    Preload();
                }

            }
            if (!hitCar)
            {
                shootRay.origin = transform.position;
                shootRay.direction = transform.forward;

                // Mathf.Max keeps the range at least 0.1 when a negative offset exceeds
                // distanceToAttack; for example 2 + (-2.5) becomes 0.1.
                if (Physics.Raycast(shootRay, out shootHit, Mathf.Max(0.1f, distanceToAttack + random), shootableMask))
                {
                    if (shootHit.collider.name == "attackArea")
                    {
                        hitCar = true;
                    }
                    else{
                        enemyMovement.enabled = true;
                        enemyNav.enabled = true;
                        anim.SetBool("IsAttacking", false);
                        timer = timeBetweenWaves;
                    }

                }
                else
                {
                    enemyMovement.enabled = true;
                    enemyNav.enabled = true;
                    anim.SetBool("IsAttacking", false);
                    timer = timeBetweenWaves;
                }
            }
        }
        else
        {
            timer = timeBetweenWaves;
            anim.SetBool("IsAttacking", false);
            enemyNav.enabled = true;
            enemyMovement.enabled = true;
        }

        if (playerHealth.currentHealth <= 0 || playerFuel.currentFuel <= 0)
        {
            anim.SetTrigger("PlayerDead");
            Cancel();
            GetComponent<EnemyAttackWave>().enabled = false;
        }
    }

    void Preload()
    {
        timer = 0f;
        anim.Play("attack", -1,0f);
        Invoke("Attack", preloadTime);
    }

    public void Cancel()
    {
        CancelInvoke();
        // Cancel also hides the wave, so a knocked-down enemy does not leave it showing.
        wave.SetActive(false);
        anim.SetBool("IsAttacking", false);
        enemyMovement.enabled = true;
        enemyNav.enabled = true;
        finished = false;
        hitCar = false;
    }
    void Attack()
    {
        // Re-checked here because health can change during preloadTime; on failure only the wave
        // is hidden and state reset.
        if (!enemyHealth.isDown && enemyHealth.currentHealth > 0 && playerHealth.currentHealth > 0)
        {
            timer = 0f;
            // The wave stays active after this; only Cancel or a failed Attack hides it again.
            wave.SetActive(true);
            wave.GetComponent<Animator>().Play("wave", -1, 0f);
            soundPlay.PlaySound(attackSound); 

            // Distance is measured from the parent's position and is inclusive: explosionRadius 5
            // hits a player 4.9 or 5 units away but not 5.1.
            if (Vector3.Distance(transform.parent.position, player.transform.position) <= explosionRadius)
            {
                playerHealth.TakeDamage(attackDamage);
            }
            // Tags Monster1 to Monster5 (i from 1 to 5) are searched; objects without a rigidbody
            // are skipped.
            for (int i = 1; i < 6; i++)
            {
                GameObject[] objects = GameObject.FindGameObjectsWithTag("Monster" + i);
                foreach (var obj in objects)
                {
                    if (obj.transform.rigidbody != null)
                    {
                        obj.transform.rigidbody.AddExplosionForce(explosionStrength, transform.parent.position, explosionRadius, 0, ForceMode.Impulse);
                    }
                }
            }
            // The player is pushed regardless of this distance test; AddExplosionForce itself
            // applies no force beyond explosionRadius.
            player.transform.rigidbody.AddExplosionForce(explosionStrength, transform.parent.position, explosionRadius, 0, ForceMode.Impulse);
            anim.SetBool("IsAttacking", false);
            enemyMovement.enabled = true;
            enemyNav.enabled = true;
            finished = false;
            hitCar = false;
        }
        else
        {
            wave.SetActive(false);
            anim.SetBool("IsAttacking", false);
            enemyMovement.enabled = true;
            enemyNav.enabled = true;
            finished = false;
            hitCar = false;
        }
    }

}
