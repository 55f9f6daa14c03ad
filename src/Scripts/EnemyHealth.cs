/*
 * Health, knockdown and death for an enemy. A hit that leaves health above zero knocks the enemy
 * down: navigation off, rigidbody kinematic, collider a trigger, IsDown set and the matching
 * attack component cancelled; Update stands it back up after layTime seconds. A hit that drops
 * health to zero or below runs Death, which scores, counts the kill, spawns drops 0.85 seconds
 * later and destroys the object after one second.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    
    public int scoreValue = 10;
    public int spawnCoins = 2;
    public GameObject coin;
    public float currentHealth;
    public GameObject effect, fuelBarrel;
    public AudioClip puff, flat;
    private SoundPlay soundPlay;
    public float fuelTikimybe=10;
    public int flatValue;

    Animator anim;
    BoxCollider boxCollider;
    float timer;
    bool isDead;
    public bool isDown;
    public float startingHealth = 100f;
    public float layTime = 3f;
    void Awake ()
    {
        soundPlay = (GameObject.FindGameObjectWithTag("Sounds")).GetComponent<SoundPlay>();
        anim = GetComponentInChildren<Animator>();
        boxCollider = GetComponent<BoxCollider>();
        currentHealth = startingHealth;
    }

    void Update()
    {
        if (isDown)
        {
            timer += Time.deltaTime;
            if (timer >= layTime)
            {
                // Standing up: physics resumes, the collider becomes solid again and NavMeshOn
                // restarts walking with navigation on.
                isDown = false;
                timer = 0f;
                GetComponent<UnityEngine.NavMeshAgent>().enabled = false;
                GetComponent<Rigidbody>().isKinematic = false;
                boxCollider.isTrigger = false;
                anim.SetBool("IsDown", false);
                NavMeshOn();
            }
        }
    }

    void NavMeshOn()
    {
        anim.Play("walk", -1, 0f);
        GetComponent<UnityEngine.NavMeshAgent>().enabled = true;
    }
    public void TakeDamage (float amount)
    {
        if (isDead)
            return;
        // The rigidbody stays kinematic for the whole knockdown, so a downed enemy cannot be hit
        // again until it stands up.
        if (GetComponent<Rigidbody>().isKinematic)
            return;
        currentHealth -= amount;
        GetComponent<UnityEngine.NavMeshAgent>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
        boxCollider.isTrigger = true;

        if (currentHealth <= 0)
        {
            Death();
        }
        else
        {            
            isDown = true;
            ScoreManager.score += flatValue;
            anim.SetBool("IsDown", true);
            anim.Play("dead 0", -1, 0f);
            soundPlay.PlaySound(flat);

            // The attack to cancel is chosen by clone name: monster1 and monster2 use EnemyAttack,
            // monster3 and monster4 the bullet attack, monster5 the wave attack; other names
            // cancel nothing.
            if (transform.name == "monster1(Clone)" || transform.name == "monster2(Clone)") { if (GetComponentInChildren<EnemyAttack>() != null) { GetComponentInChildren<EnemyAttack>().Cancel(); } }
            else if (transform.name == "monster3(Clone)" || transform.name == "monster4(Clone)") { if (GetComponentInChildren<EnemyAttackShootBulletsRadius>() != null) { GetComponentInChildren<EnemyAttackShootBulletsRadius>().Cancel(); } }
            else if (transform.name == "monster5(Clone)") { if (GetComponentInChildren<EnemyAttackWave>() != null) { GetComponentInChildren<EnemyAttackWave>().Cancel(); } }

        }
    }


    void Death ()
    {
        anim.SetTrigger("Dead");
        soundPlay.PlaySound(flat);  
        isDead = true;
        // Clearing isDown stops Update from standing a dying enemy back up.
        isDown = false;
        anim.Play("dead", -1, 0f);
        // beforeDead runs at 0.85 seconds, before Destroy removes the object at 1 second, so drops
        // spawn from the still-existing enemy.
        Invoke("beforeDead", 0.85f);
        boxCollider.isTrigger = true;
        ScoreManager.score += scoreValue;
        // Each monster type's kill count is a static on ScoreManager; the achievement call fires
        // only on that type's first kill, when the count reaches 1.
        if(transform.name == "monster1(Clone)")
        {
            ScoreManager.monster1++;
            if (ScoreManager.monster1==1){
                PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_1", true);
            }
        }
        if(transform.name == "monster2(Clone)")
        {
            ScoreManager.monster2++;
            if (ScoreManager.monster2==1){
                PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_2", true);
            }
        }
        if(transform.name == "monster3(Clone)")
        {
            ScoreManager.monster3++;
            if (ScoreManager.monster3==1){
                PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_3", true);
            }            
        }
        if(transform.name == "monster4(Clone)")
        {
            ScoreManager.monster4++;
            if (ScoreManager.monster4==1){
                PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_4", true);
            }
        }
        if(transform.name == "monster5(Clone)")
        {
            ScoreManager.monster5++;
            if (ScoreManager.monster5==1){
                PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_5", true);
            }
        }
        WaveManager.kills++;
        GameObject.FindGameObjectWithTag("WaveManager").GetComponent<WaveManager>().checkFinish();
        Destroy(gameObject, 1);
    }
    void beforeDead()
    {
        float atsitiktinis = Random.Range(0f,100f);
        // With fuelTikimybe 10 a barrel appears when the roll is 90 or more, about a 10% chance.
        if (atsitiktinis+fuelTikimybe >= 100) { Instantiate(fuelBarrel, new Vector3(transform.position.x, 0f, transform.position.z), Quaternion.Euler(270, 0, 0)); }
        soundPlay.PlaySound(puff);        
        Instantiate(effect, new Vector3(transform.position.x, 0.5f, transform.position.z), Quaternion.identity);
        for (int i = 0; i < spawnCoins; i++)
        {
            Instantiate(coin, new Vector3(transform.position.x, -0.5f, transform.position.z), Quaternion.identity);
        }
    }
}
