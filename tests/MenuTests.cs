/*
 * Menu tests covering the intro, the menu's start-up checks on saved values, settings, links, the
 * garage's upgrade and repair pricing, and starting a level. A click runs the named button's
 * handler. Do returns what was printed, and the tests read scene loads, achievements and opened
 * URLs from those lines.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void IntroPlaysTheMovieThenLoadsTheMenu()
    {
        // Start leaves the game in the intro, and one second is enough for the movie to end and
        // the menu scene to load.
        Start();
        string shown = Do("wait 1");
        Assert.Contains("Playing movie intro.mp4", shown);
        Assert.Contains("Loading scene Main_menu", shown);
        Start();
        // Skipping loads the menu at once, and the PlayerPref object is still found afterwards.
        Assert.Contains("Loading scene Main_menu", Do("click SkipIntro"));
        Assert.NotNull(Find("PlayerPref"));
    }

    [Fact]
    public void MenuStartUpMendsPrefsPlaysMusicAndOpensTheGarage()
    {
        // At start-up, negative damage and bank values are raised to 0, and Garage=1 opens the
        // garage and is then reset to 0.
        Menu("damage3=-4 bank=-10 Garage=1");
        Do("wait 1");
        Assert.Equal(0, Pref("damage3"));
        Assert.Equal(0, Pref("bank"));
        Assert.Equal(0, Pref("Garage"));
        Assert.True(Find("GarageWindow").activeSelf);
        // The garage view turns the camera to yaw 50.
        Assert.Equal(50, Camera.main.transform.eulerAngles.y, 1);
        AudioSource menuMusic = Find("Chartboost").GetComponents<AudioSource>()[0];
        Assert.True(menuMusic.isPlaying);
        Assert.InRange(menuMusic.volume, 0.5f, 1);

        // With music=1 the menu music stays off, and without Garage=1 the garage stays closed.
        Menu("music=1");
        Assert.False(Find("Chartboost").GetComponents<AudioSource>()[0].isPlaying);
        Assert.False(Find("GarageWindow").activeSelf);
    }

    [Fact]
    public void SettingsFlipTheSoundsAndSilenceSoundPlay()
    {
        Menu("bank=1000");
        Assert.False(Find("SettingsWindow").activeSelf);
        // Sound toggles the sounds pref to 1 and relabels the button.
        Do("click Settings", "click Sound");
        Assert.Equal(1, Pref("sounds"));
        Assert.Equal("Sounds OFF", Text("Sound"));
        Do("click Garage", "click Upgrade1");
        // With sound off the upgrade plays no one-shot; turned back on, the next upgrade plays
        // exactly one.
        Assert.Equal(0, Get<AudioSource>("Sounds").oneShots);
        Do("click Sound", "click Upgrade2");
        Assert.Equal("Sounds ON", Text("Sound"));
        Assert.Equal(1, Get<AudioSource>("Sounds").oneShots);
    }

    [Fact]
    public void LinksOpenTheirUrls()
    {
        Menu();
        // Each link button prints the URL it opens.
        Assert.Contains("Opening URL https://www.twitter.com/Seltenix", Do("click Twitter"));
        Assert.Contains("Opening URL https://www.youtube.com/user/melnotro", Do("click Youtube"));
    }

    [Fact]
    public void GarageTurnsTheCameraAndTheMenuMonsterLoops()
    {
        Menu();
        Do("click Garage", "wait 3");
        Assert.True(Find("GarageWindow").activeSelf);
        // After three seconds the camera has turned to pitch 355 and yaw 50, and Back returns the
        // yaw to 0.
        Assert.Equal(new Vector3(355, 50, 0).ToString(), Camera.main.transform.eulerAngles.ToString());
        Do("click Back", "wait 3");
        Assert.False(Find("GarageWindow").activeSelf);
        Assert.Equal(new Vector3(355, 0, 0).ToString(), Camera.main.transform.eulerAngles.ToString());

        Transform monster = Find("MenuMonster").transform;
        Vector3 first = Find("Waypoints").transform.GetChild(0).position;
        Do("wait 5");
        Assert.True(Vector3.Distance(monster.position, first) > 3);
        // Samples every 0.2 seconds for up to 12 seconds; coming back within 0.5 of the first
        // waypoint shows that the monster loops its route.
        float nearest = Enumerable.Range(0, 60).Min(i => { Do("wait 0.2"); return Vector3.Distance(monster.position, first); });
        Assert.True(nearest < 0.5f);
    }

    [Fact]
    public void GarageShowsTheBankAndNoVideo()
    {
        Menu("bank=1234");
        Do("click Garage");
        Assert.Equal("1234", Text("Bank"));
        // No video is ready, so the button shows the not-ready sprite.
        Assert.Equal("video_not_ready", Get<Image>("VideoButton").sprite.name);
    }

    [Fact]
    public void UpgradePaysRaisesTheLevelAndShowsTheNextPrice()
    {
        Menu("bank=350 fuel=2 economy=1 strength=1 durability=1");
        Assert.False(Find("Part1").activeSelf);
        // The first engine level costs 100, so 350 becomes 250 and the label shows 1/5.
        string shown = Do("click Garage", "click Upgrade1");
        Assert.Equal(250, Pref("bank"));
        Assert.Equal(1, Pref("engine"));
        Assert.Equal("1/5 Engine", Text("Upgrade1"));
        Text price = Get<Text>("Price1");
        // The next engine price, 250, stays white, while the fuel price is tinted (1, 0.3, 0.3).
        Assert.Equal("250", price.text);
        Assert.Equal(Color.white.ToString(), price.color.ToString());
        Assert.Equal(new Color(1, 0.3f, 0.3f, 1).ToString(), Get<Text>("Price2").color.ToString());
        // Reaching engine level 1 shows Part1, and with every part at level 1 or higher the
        // all-level-1 achievement fires.
        Assert.True(Find("Part1").activeSelf);
        Assert.Contains("Achievement YOUR_ACHIEVEMENT_ID_ALL_LEVEL_1", shown);
    }

    [Fact]
    public void UpgradeWithTooFewCoinsChangesNothing()
    {
        Menu("bank=99");
        // 99 coins is below the first-level price, so the bank, level and label stay as they were.
        Do("click Garage", "click Upgrade3");
        Assert.Equal(99, Pref("bank"));
        Assert.Equal(0, Pref("economy"));
        Assert.Equal("0/5 Economy", Text("Upgrade3"));
    }

    [Fact]
    public void TopLevelHasNoPriceAndAllThreesUnlockTheAchievement()
    {
        Menu("bank=5000 engine=5 fuel=3 economy=3 strength=3 durability=2");
        string shown = Do("click Garage", "click Upgrade1", "click Upgrade5");
        // At level 5 the price text is blank and its child is scaled to zero, and clicking
        // Upgrade1 charges nothing.
        Assert.Equal("", Text("Price1"));
        Assert.Equal(Vector3.zero, Find("Price1").transform.GetChild(0).localScale);
        // Only durability 2 → 3 is paid, 500 coins, and with every part at level 3 or higher the
        // all-level-3 achievement fires.
        Assert.Equal(5000 - 500, Pref("bank"));
        Assert.Contains("Achievement YOUR_ACHIEVEMENT_ID_ALL_LEVEL_3", shown);
    }

    [Fact]
    public void RepairCostsItsShareOfThePriceAndClearsTheDamage()
    {
        Menu("bank=1000 fuel=2 damage2=100 engine=5 damage1=100");
        Do("click Garage");
        // A fully damaged part offers Repair at a share of its price: 250 here, while the damaged
        // engine at level 5 shows 1000.
        Assert.Equal("Repair", Text("Upgrade2"));
        Assert.Equal("250", Text("Price2"));
        Assert.Equal("1000", Text("Price1"));
        Do("click Upgrade2");
        // Repair takes 250, clears the damage and keeps the level at 2.
        Assert.Equal(750, Pref("bank"));
        Assert.Equal(0, Pref("damage2"));
        Assert.Equal(2, Pref("fuel"));
        Assert.Equal("2/5 Fuel", Text("Upgrade2"));
    }

    [Fact]
    public void StartShowsLoadingCountsTheGameAndLoadsTheLevel()
    {
        Menu();
        int games = Waterfall.skaitliukas;
        // Clicking directly, with no wait, lets the test see the Loading panel and the counter
        // before the level loads.
        Host.Scenes.Click("Start");
        Assert.True(Find("Loading").activeSelf);
        Assert.Equal(games + 1, Waterfall.skaitliukas);
        // One short wait is enough for the level scene and its car to exist.
        Do("wait 0.02");
        Assert.NotNull(GameObject.Find("car"));
    }
}
