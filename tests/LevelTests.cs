/*
 * Level tests that boot the game through Play.Level with saved values and drive it with typed
 * press, release, wait and click commands. They then check the car, fuel, music, pause and
 * end-of-run screens. Each test first calls Level, which writes the given prefs and restarts the
 * game. Static counters on ScoreManager and Waterfall are then assigned directly, so the frames
 * that follow see the chosen values.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class LevelTests
{
    /// <summary>
    /// Looked up on every access, so after another Level call it reads the car of the newly started
    /// scene.
    /// </summary>
    static PlayerFuel Fuel => Get<PlayerFuel>("car");
    /// <summary>
    /// Index 0 is checked as the menu track, and indexes 1 and 2 as the two level tracks, of which
    /// exactly one is expected to play.
    /// </summary>
    static AudioSource[] Music => Find("Chartboost").GetComponents<AudioSource>();

    [Fact]
    public void LevelStartUpAppliesTheGarageAndPlaysATrack()
    {
        // The expected values below are products of base figures and factors for the given levels,
        // e.g. speed 6 × 1.2 × 0.8 = 5.76 and damage per shot 20 × 1.5 × 0.8 = 24.
        Level("engine=2 damage1=100 fuel=1 economy=1 strength=2 damage4=100 durability=1 damage5=100");
        Assert.Equal(6 * 1.2f * 0.8f, Get<PlayerMovement>("car").speed, 3);
        Assert.Equal(70, Fuel.startingFuel);
        Assert.Equal(0.9f, Fuel.fuelSpeed, 3);
        Assert.Equal(20 * 1.5f * 0.8f, Get<PlayerAttack>("attackArea").damagePerShot, 3);
        // A 10-point hit costs 10 × 0.9 × 1.25 = 11.25, leaving 88.75.
        Get<PlayerHealth>("car").TakeDamage(10);
        Assert.Equal(100 - 10 * 0.9f * 1.25f, Get<PlayerHealth>("car").currentHealth, 3);
        Assert.False(Music[0].isPlaying);
        // XOR: exactly one of the two level tracks plays, never both or neither.
        Assert.True(Music[1].isPlaying ^ Music[2].isPlaying);
        Do("wait 1");
        // One second in, whichever track plays must already be at least half volume.
        Assert.InRange(Music[1].isPlaying ? Music[1].volume : Music[2].volume, 0.5f, 1);

        // With music=1 the Music object stays inactive and neither level track starts.
        Level("music=1");
        Assert.False(Find("Music").activeSelf);
        Assert.False(Music[1].isPlaying || Music[2].isPlaying);
    }

    [Fact]
    public void TouchDrivesTheCarTowardThePressAndBurnsFuel()
    {
        Level();
        Transform car = Find("car").transform, camera = Camera.main.transform;
        float fuel = Fuel.currentFuel, cameraX = camera.position.x;
        // A press at x 1000 should steer the car toward positive x, so after one second it has
        // passed x 3 and faces a yaw near 90 degrees while the camera follows.
        Do("press 1000 360", "wait 1");
        Assert.True(car.position.x > 3);
        Assert.InRange(car.eulerAngles.y, 80, 100);
        // Driving burns about 1 fuel per second, with 5 percent of slack for frame timing.
        Assert.InRange(fuel - Fuel.currentFuel, 0.95f, 1.05f);
        Assert.True(camera.position.x > cameraX + 2);
        // The fuel bar slider mirrors currentFuel exactly.
        Assert.Equal(Fuel.currentFuel, Get<Slider>("FuelBar").value);
        fuel = Fuel.currentFuel;
        Do("release", "wait 1");
        // With no press the burn drops to about 0.5 per second.
        Assert.InRange(fuel - Fuel.currentFuel, 0.45f, 0.55f);
    }

    [Fact]
    public void JoystickDrivesTheCarWhileDragged()
    {
        // With controls=1 the joystick drives, so PlayerMovement is expected to be disabled.
        Level("controls=1");
        Assert.False(Get<PlayerMovement>("car").enabled);
        // The first press anchors the stick, and moving 100 pixels up the screen's y axis then
        // drives the car toward positive z.
        Do("press 640 360", "wait 0.1", "press 640 460", "wait 1");
        Assert.True(Find("car").transform.position.z > 2);
        Assert.True(Find("Stick").activeSelf);
        // The stick is drawn 62.5 pixels from the anchor, not at the finger's 100 pixels.
        Assert.Equal(new Vector3(640, 422.5f, 0).ToString(), Find("Stick").transform.position.ToString());
        Do("release", "wait 0.1");
        Assert.False(Find("Stick").activeSelf);
        // Release hides the stick and zeroes the shared Joystick.VJRnormals direction.
        Assert.Equal(0, Joystick.VJRnormals.magnitude);
    }

    [Fact]
    public void FuelRunsLowAndPickupsAddIt()
    {
        Level();
        // At 20 fuel the LowFuel warning shows within one frame.
        Fuel.currentFuel = 20;
        Do("wait 0.1");
        Assert.True(Find("LowFuel").activeSelf);
        // Either the warning text or an empty string is accepted, depending on the moment sampled.
        Assert.Contains(Text("LowFuel"), new[] { "LOW FUEL", "" });
        // With petrol at 9, collecting the pickup below is expected to report the petrol
        // achievement.
        ScoreManager.petrol = 9;
        // Spawn is invoked by name with no delay, so a pickup exists after the short wait that
        // follows.
        Get<FuelManager>("FuelManager").Invoke("Spawn", 0);
        Do("wait 0.02");
        GameObject pickup = GameObject.Find("fuel(Clone)");
        // Moving the car onto the pickup collects it on the next frame.
        Find("car").transform.position = pickup.transform.position;
        string shown = Do("wait 0.1");
        // The pickup adds 20, taking 20 to 40; comparing with zero decimals absorbs the small burn
        // during the wait.
        Assert.Equal(40, Fuel.currentFuel, 0);
        Assert.False(pickup);
        Assert.Contains("Achievement YOUR_ACHIEVEMENT_ID_PETROL", shown);
        Assert.False(Find("LowFuel").activeSelf);
        // Fuel is capped at 100, although 40 + 90 would be 130.
        Fuel.AddFuel(90);
        Assert.Equal(100, Fuel.currentFuel);
    }

    [Fact]
    public void GameOverWhenTheFuelRunsOut()
    {
        Level("bank=100");
        // Waiting 3.5 seconds lets the first Monster1 spawn, so the end-of-run freezing can be
        // checked on it.
        Do("wait 3.5");
        GameObject monster = GameObject.FindGameObjectWithTag("Monster1");
        ScoreManager.cash = 250;
        ScoreManager.score = 2500;
        Fuel.currentFuel = 0.01f;
        // One second after the fuel runs out, the score and achievements are reported and 250 cash
        // is banked: 100 + 250 = 350.
        string shown = Do("wait 1");
        Assert.Contains("Score 2500 to LEADERBOARD_ID", shown);
        Assert.Contains("Achievement ACHIEVEMENT_ID_CASH_200", shown);
        Assert.Contains("Achievement ACHIEVEMENT_ID_SCORE_2000", shown);
        Assert.Equal(350, Pref("bank"));
        // All five part damages are written as 100 at game over.
        for (int i = 1; i <= 5; i++) Assert.Equal(100, Pref("damage" + i));
        Assert.False(Find("HealthBar").activeSelf);
        Assert.False(Find("Pause").activeSelf);
        Assert.False(Find("WaveManager").activeSelf);
        Assert.False(monster.GetComponent<EnemyMovement>().enabled);
        Assert.False(monster.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(GameObject.Find("car"));
        // The end window opens after a delay: it is still hidden at 1 second and shown by 1.3.
        Assert.False(Find("EndWindow").activeSelf);
        Do("wait 0.3");
        Assert.True(Find("EndWindow").activeSelf);
        Assert.Equal("250", Get<end_window>("EndWindow").cash.text);
        // No kills were scored, so the bonus line reports zero.
        Assert.Equal("+0 coins for killing 0 green monsters.", Text("Text1"));
    }

    [Fact]
    public void EndWindowSkipAddsTheBonusesAndAsksForAnInterstitial()
    {
        Level();
        ScoreManager.monster1 = 3;
        ScoreManager.monster5 = 1;
        ScoreManager.cash = 5;
        // skaitliukas is set to 2 here and is expected back at 0 once Skip asks for an
        // interstitial.
        Waterfall.skaitliukas = 2;
        Fuel.currentFuel = 0.01f;
        // Skip adds the kill bonuses to the cash, so 5 grows to 45, and that total is banked.
        Do("wait 2", "click Skip");
        Assert.Equal("45", Get<end_window>("EndWindow").cash.text);
        Assert.Equal(45, Pref("bank"));
        Assert.Equal(0, Waterfall.skaitliukas);
        Assert.Contains("Loading scene Main_menu", Do("click Menu"));
    }

    [Fact]
    public void PauseStopsTimeAndMusicAndMenuDamagesTheParts()
    {
        Level();
        // Whichever level track is playing is the one that pause must stop.
        AudioSource engine = Find("car").GetComponent<AudioSource>(), track = Music[1].isPlaying ? Music[1] : Music[2];
        Do("click Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.False(track.isPlaying);
        Assert.Equal(0, engine.volume);
        float fuel = Fuel.currentFuel;
        // With timeScale at 0, a one-second wait burns no fuel.
        Do("wait 1");
        Assert.Equal(fuel, Fuel.currentFuel);
        Do("click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(track.isPlaying);
        Assert.Equal(1, engine.volume);
        // damage1 reads 0 while playing and is written as 100 only when leaving through Menu.
        Assert.Equal(0, Pref("damage1"));
        Get<PlayerHealth>("car").TakeDamage(1);
        string shown = Do("click Pause", "click Menu");
        // The quit event carries the wave and the remaining health, 100 − 1 = 99.
        Assert.Contains("Flurry event Quit game Wave=1, Health=99", shown);
        Assert.Contains("Loading scene Main_menu", shown);
        Assert.Equal(100, Pref("damage1"));
        Do("wait 0.1");
        // Leaving through Menu from pause restores timeScale to 1.
        Assert.Equal(1, Time.timeScale);
        // With sounds=1 the engine stays silent even after resume.
        Level("sounds=1");
        Do("click Pause", "click Resume");
        Assert.Equal(0, Find("car").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void SceneryMovesAndEffectsAndEngineDieAway()
    {
        Level();
        Transform halo = Find("Halo").transform;
        float turn = halo.eulerAngles.z;
        Do("wait 1");
        // The halo spins at 30 degrees per second.
        Assert.Equal(30, halo.eulerAngles.z - turn, 0);
        Animation bush = Get<Animation>("Bush");
        Assert.Equal("idle", bush.playing);
        Assert.InRange(bush["idle"].normalizedTime, 0, 1);
        AudioSource engine = Find("car").GetComponent<AudioSource>();
        Fuel.currentFuel = 0.01f;
        Do("wait 0.1");
        // Running dry spawns an effect and starts lowering the engine volume.
        Assert.NotNull(GameObject.Find("effect(Clone)"));
        Assert.InRange(engine.volume, 0.5f, 0.9f);
        Do("wait 1");
        // The effect removes itself within a second.
        Assert.Null(GameObject.Find("effect(Clone)"));
    }
}
