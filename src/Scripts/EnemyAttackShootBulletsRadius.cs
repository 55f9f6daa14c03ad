/*
 * Ranged enemy attack that fires a fan of bullet prefabs. Each frame a ray along this object's
 * forward axis looks for a collider named attackArea on the Shootable layer; a hit latches hitCar,
 * after which the timer gates one attack: movement and navigation stop, the attack animation
 * restarts and Attack runs after preloadTime. Attack spawns the volley and resets every flag, so
 * the next volley needs a fresh ray hit. EnemyHealth calls Cancel when the enemy is knocked down.
 */
using UnityEngine;

public class EnemyAttackShootBulletsRadius : MonoBehaviour
{
    public int attackDamage = 1;

    public float timeBetweenBullets = 2f;
    public float distanceToAttack = 9;
    public float numberOfBullets, angleBetweenBullets;

    public GameObject bullet;

    public float preloadTime;
    private SoundPlay soundPlay;
    public AudioClip attackSound;

    /// <summary>
    /// finished stops a second Preload while one is pending; hitCar means the last ray reached
    /// attackArea and suspends further ray casts until Attack or Cancel clears it.
    /// </summary>
    bool finished, hitCar;
    Ray shootRay;
    RaycastHit shootHit;
    int shootableMask;
    float timer;
    Animator anim;
    GameObject player;
    PlayerHealth playerHealth;
    PlayerFuel playerFuel;
    EnemyHealth enemyHealth;
    EnemyMovement enemyMovement;
    UnityEngine.NavMeshAgent enemyNav;
    /// <summary>
    /// Per-enemy offset in [-3, 3] added to distanceToAttack, so detection range varies between
    /// instances; with distanceToAttack 9 the range is 6 to 12.
    /// </summary>
    private float random;

    void Awake()
    {
        random = Random.Range(-3f, 3f);
        // Starting full means the first volley begins on the frame after the ray hits, without
        // waiting a whole interval.
        timer = timeBetweenBullets;
        shootableMask = LayerMask.GetMask("Shootable");
        player = GameObject.FindGameObjectWithTag("Player");
        playerHealth = player.GetComponent<PlayerHealth>();
        playerFuel = player.GetComponent<PlayerFuel>();
        enemyMovement = GetComponentInParent<EnemyMovement>();
        enemyNav = GetComponentInParent<UnityEngine.NavMeshAgent>();
        enemyHealth = GetComponentInParent<EnemyHealth>();
        anim = transform.parent.GetComponentInChildren<Animator>();
        soundPlay = (GameObject.FindGameObjectWithTag("Sounds")).GetComponent<SoundPlay>();
    }
    void Update()
    {
        if (Vector3.Distance(transform.position, player.transform.position) < 2f) { timer = timeBetweenBullets; }
        if (!enemyHealth.isDown && enemyHealth.currentHealth > 0 && playerHealth.currentHealth > 0)
        {
            if (hitCar)
            {
                timer += Time.deltaTime;
                if (timer >= timeBetweenBullets && enemyHealth.currentHealth > 0 && !anim.GetBool("IsDown") && !finished)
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

                // Any other Shootable collider in front, or no hit at all, resets the timer and
                // lets the enemy walk again.
                if (Physics.Raycast(shootRay, out shootHit, distanceToAttack+random, shootableMask))
                {
                    if(shootHit.collider.name == "attackArea"){
                        hitCar = true;
                    }
                    else{
                        timer = timeBetweenBullets;
                        anim.SetBool("IsAttacking", false);
                        enemyNav.enabled = true;
                        enemyMovement.enabled = true;
                    }

                }
                else{
                    timer = timeBetweenBullets;
                    anim.SetBool("IsAttacking", false);
                    enemyNav.enabled = true;
                    enemyMovement.enabled = true;
                }
            }
        }
        else if (playerHealth.currentHealth > 0)
        {
            // Enemy down or dead while the player lives: drop the attack pose and hand control
            // back to movement.
            timer = timeBetweenBullets;
            anim.SetBool("IsAttacking", false);
            enemyNav.enabled = true;
            enemyMovement.enabled = true;
        }
        else{
            GetComponent<EnemyAttackShootBulletsRadius>().enabled = false;
        }
        if (playerHealth.currentHealth <= 0 || playerFuel.currentFuel <= 0)
        {
            anim.SetTrigger("PlayerDead");
            Cancel();
            GetComponent<EnemyAttackShootBulletsRadius>().enabled = false;
        }
    }

    /// <summary>
    /// Restarts the attack animation from its first frame and schedules Attack, so the volley comes
    /// preloadTime seconds after the wind-up starts.
    /// </summary>
    void Preload()
    {
        timer = 0f;
        anim.Play("attack", -1,0f);
        Invoke("Attack", preloadTime);
    }

    /// <summary>
    /// Clears a pending Attack and returns the enemy to walking; hitCar false forces a new ray
    /// check before the next volley.
    /// </summary>
    public void Cancel()
    {
        CancelInvoke();
        anim.SetBool("IsAttacking", false);
        enemyMovement.enabled = true;
        enemyNav.enabled = true;
        finished = false;
        hitCar = false;
    }
    void Attack()
    {
        // If the enemy was knocked down or killed during preloadTime, no bullets spawn and only
        // the state is reset.
        if (!enemyHealth.isDown && enemyHealth.currentHealth > 0)
        {
            soundPlay.PlaySound(attackSound);
            timer = 0f;
            float angle = angleBetweenBullets;
            // Even counts: pairs are placed at plus and minus (angle - spacing/2), so none sits at
            // the centre; with 4 bullets and spacing 20 the yaw offsets are -30, -10, 10, 30.
            if (numberOfBullets % 2 == 0)
            {
                for (int i = 1; i <= numberOfBullets; i += 2)
                {
                    Instantiate(bullet, new Vector3(transform.parent.position.x, 0.5f, transform.parent.position.z), Quaternion.Euler(transform.parent.rotation.x, transform.parent.rotation.eulerAngles.y - angle + (angleBetweenBullets / 2), transform.parent.rotation.z));
                    Instantiate(bullet, new Vector3(transform.parent.position.x, 0.5f, transform.parent.position.z), Quaternion.Euler(transform.parent.rotation.x, transform.parent.rotation.eulerAngles.y + angle - (angleBetweenBullets / 2), transform.parent.rotation.z));
                    angle += angleBetweenBullets;
                }
            }
            else
            {
                // Odd counts: one bullet straight ahead, then pairs at plus and minus multiples of
                // the spacing; 3 bullets with spacing 20 give -20, 0, 20.
                Instantiate(bullet, new Vector3(transform.parent.position.x, 0.5f, transform.parent.position.z), transform.parent.rotation);
                for (int i = 1; i <= numberOfBullets-1; i += 2)
                {
                    Instantiate(bullet, new Vector3(transform.parent.position.x, 0.5f, transform.parent.position.z), Quaternion.Euler(transform.parent.rotation.x, transform.parent.rotation.eulerAngles.y - angle, transform.parent.rotation.z));
                    Instantiate(bullet, new Vector3(transform.parent.position.x, 0.5f, transform.parent.position.z), Quaternion.Euler(transform.parent.rotation.x, transform.parent.rotation.eulerAngles.y + angle, transform.parent.rotation.z));
                    angle += angleBetweenBullets;
                }
            }
            
            anim.SetBool("IsAttacking", false);
            enemyMovement.enabled = true;
            enemyNav.enabled = true;
            finished = false;
            hitCar = false;
        }
        else
        {
            anim.SetBool("IsAttacking", false);
            enemyMovement.enabled = true;
            enemyNav.enabled = true;
            finished = false;
            hitCar = false;
        }
    }
    

}
