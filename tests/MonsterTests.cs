/*
 * Monster tests on a started level: wave spawning, monster movement and attacks, knockdown and
 * death with coin drops, and barrels. Spawn places a chosen monster type by cloning the enemy
 * prefab held by the WaveManager's MonsterManager components. Monsters gathers every live monster
 * by its Monster1 to Monster5 tag.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MonsterTests
{
    static Transform Car => Find("car").transform;
    static PlayerHealth Health => Get<PlayerHealth>("car");

    static GameObject Spawn(int type, Vector3 position, float turn)
    {
        // Relies on the MonsterManager components being ordered by type, so type 1 is index 0; a
        // type past their count throws.
        GameObject prefab = Find("WaveManager").GetComponents<MonsterManager>()[type - 1].enemy;
        // turn is the yaw in degrees, and 180 faces the monster toward negative z.
        return (GameObject)Object.Instantiate(prefab, position, Quaternion.Euler(0, turn, 0));
    }

    /// <summary>
    /// Flattens the five tag lookups into one array.
    /// </summary>
    static GameObject[] Monsters() => Enumerable.Range(1, 5).SelectMany(i => GameObject.FindGameObjectsWithTag("Monster" + i)).ToArray();

    [Fact]
    public void WavesSpawnTheirCountAndKillsBringTheNext()
    {
        Level();
        // Twelve seconds yields the three Monster1s of the first wave and no Monster2.
        Do("wait 12");
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Monster1").Length);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Monster2"));
        string shown = "";
        // Kills every monster each second, for at most 60 seconds, until the wave counter reaches
        // 2.
        for (int i = 0; i < 60 && WaveManager.wave < 2; i++)
        {
            foreach (GameObject monster in Monsters()) monster.GetComponent<EnemyHealth>().TakeDamage(1000);
            shown += Do("wait 1");
        }
        Assert.Equal(2, WaveManager.wave);
        Assert.Contains("Achievement ACHIEVEMENT_ID_WAVE_2", shown);
        // Wave 2 widens the type range to 2 and spawns 5 to 7 monsters.
        Assert.Equal(2, Get<WaveManager>("WaveManager").monstersRange);
        Assert.InRange(Get<WaveManager>("WaveManager").numOfMonsters, 5, 7);
        Do("wait 2.5");
        // The banner then reads one more than WaveManager.wave and is mostly opaque.
        Assert.Equal("Wave 3", Text("WaveText"));
        Assert.True(Get<Text>("WaveText").color.a > 0.5f);
    }

    [Fact]
    public void MonstersWalkToTheCarAndRunWhenItIsAhead()
    {
        Level();
        // At 3.1 seconds exactly one monster exists, which Single also checks.
        Do("wait 3.1");
        GameObject monster = Monsters().Single();
        float distance = Vector3.Distance(monster.transform.position, Car.position);
        Do("wait 2");
        // Walking closes about 1 unit per second, so 2 units over 2 seconds.
        Assert.Equal(distance - 2, Vector3.Distance(monster.transform.position, Car.position), 0);
        Assert.False(monster.GetComponentInChildren<Animator>().GetBool("IsRunning"));
        Do("wait 6");
        // Later the monster runs at speed 3.5 and stops about 2.5 units from the car.
        Assert.True(monster.GetComponentInChildren<Animator>().GetBool("IsRunning"));
        Assert.Equal(3.5f, monster.GetComponent<NavMeshAgent>().speed);
        Assert.Equal(2.5f, Vector3.Distance(monster.transform.position, Car.position), 1);
    }

    [Fact]
    public void MeleeMonstersHitTheCarUntilItIsLow()
    {
        Level();
        // A melee monster at z 5 facing the car hurts it within three seconds, and the health bar
        // mirrors currentHealth.
        Spawn(1, new Vector3(0, 0, 5), 180);
        Do("wait 3");
        Assert.True(Health.currentHealth < 100);
        Assert.Equal(Health.currentHealth, Get<Slider>("HealthBar").value);
        Level();
        // After another Level call, 80 damage from full leaves 20, enough for the low-health
        // warning and the flash colour.
        Health.TakeDamage(80);
        Do("wait 0.02");
        Assert.True(Find("LowHealth").activeSelf);
        Assert.Equal(Health.flashColour.ToString(), Get<Image>("DamageLeft").color.ToString());
    }

    [Fact]
    public void ShootersFireAFanOfBullets()
    {
        Level();
        Spawn(4, new Vector3(0, 0, 6), 180);
        Do("wait 1.5");
        GameObject[] bullets = All("bullet(Clone)");
        Assert.Equal(4, bullets.Length);
        // Four bullets with four distinct whole-degree yaws form the fan.
        Assert.Equal(4, bullets.Select(b => Mathf.FloorToInt(b.transform.eulerAngles.y)).Distinct().Count());
    }

    [Fact]
    public void ShockwaveHurtsAndPushesTheCarWithinItsRadius()
    {
        Level("durability=2");
        Spawn(5, new Vector3(0, 0, 3), 180);
        Do("wait 1.5");
        // 15 shockwave damage scaled by 0.8 at durability 2 leaves 88, and the push moves the car
        // below z −0.5.
        Assert.Equal(100 - 15 * 0.8f, Health.currentHealth, 3);
        Assert.True(Car.position.z < -0.5f);
    }

    [Fact]
    public void HitsKnockMonstersDownThenKillThem()
    {
        Level();
        GameObject monster = Spawn(1, new Vector3(8, 0, 8), 0);
        EnemyHealth enemy = monster.GetComponent<EnemyHealth>();
        // Touching the monster knocks it down for 5 points, leaving it 20 health.
        Car.position = monster.transform.position;
        Do("wait 0.1");
        Assert.True(enemy.isDown);
        Assert.Equal(5, ScoreManager.score);
        Assert.Equal(20, enemy.currentHealth);
        Assert.True(monster.GetComponentInChildren<Animator>().GetBool("IsDown"));
        // Within 3.5 seconds it dies, adding 10 more to the score and counting one Monster1 kill
        // and its achievement.
        string shown = Do("wait 3.5");
        Assert.True(enemy.currentHealth <= 0);
        Assert.Equal(15, ScoreManager.score);
        Assert.Equal(1, ScoreManager.monster1);
        Assert.Equal(1, WaveManager.kills);
        Assert.Contains("Achievement YOUR_ACHIEVEMENT_ID_1", shown);
        Do("wait 1");
        // A second later it is removed, and cash is 20.
        Assert.False(monster);
        Assert.Equal(20, ScoreManager.cash);
    }

    [Fact]
    public void CoinsScatterBlinkVanishAndAddCash()
    {
        Level();
        GameObject monster = Spawn(1, new Vector3(8, 0, 8), 0);
        // A killing hit drops two coins, scattered away from the monster's spot at (8, 8).
        monster.GetComponent<EnemyHealth>().TakeDamage(1000);
        Do("wait 1");
        GameObject[] coins = All("coin(Clone)");
        Assert.Equal(2, coins.Length);
        Assert.True(coins.All(c => c.transform.position.x != 8 || c.transform.position.z != 8));
        Renderer sprite = coins[1].transform.GetChild(0).renderer;
        bool hidden = false;
        // Polls 35 steps of 0.1 seconds for the coin sprite to be hidden at least once.
        for (int i = 0; i < 35; i++) { Do("wait 0.1"); hidden |= !sprite.enabled; }
        Assert.True(hidden);
        // Touching a coin collects it, adds at least 10 cash and updates the Cash label; the other
        // coins vanish within two more seconds.
        Car.position = coins[0].transform.position;
        Do("wait 0.1");
        Assert.False(coins[0]);
        Assert.True(ScoreManager.cash >= 10);
        Assert.Equal(ScoreManager.cash.ToString(), Text("Cash"));
        Do("wait 2");
        Assert.Empty(All("coin(Clone)"));
    }

    [Fact]
    public void BarrelsBlowUpAndHurtTheMonstersNearThem()
    {
        Level();
        Get<BarrelManager>("BarrelManager").Invoke("Spawn", 0);
        Do("wait 0.02");
        GameObject barrel = GameObject.Find("barrel(Clone)");
        // One type 2 monster is 3 units from the barrel and another is 8 units away.
        GameObject near = Spawn(2, barrel.transform.position + new Vector3(3, 0, 0), 0), far = Spawn(2, barrel.transform.position + new Vector3(8, 0, 0), 0);
        // Driving into the barrel destroys it, and only the near monster is killed, while the far
        // one keeps 60 health.
        Car.position = barrel.transform.position;
        Do("wait 0.1");
        Assert.False(barrel);
        Assert.True(near.GetComponent<EnemyHealth>().currentHealth <= 0);
        Assert.Equal(60, far.GetComponent<EnemyHealth>().currentHealth);
    }
}
