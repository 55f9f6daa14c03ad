// The scenes Intro, Main_menu and main_scene, built in code as their scene files would hold them: objects,
// components with their inspector values, prefabs, and the calls that each button's OnClick is wired to.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Builds every scene in code when Engine loads it, and stands in for the UI's click events:
    /// each button object is stored with the call its OnClick would make, and Click finds the
    /// object by name and makes that call.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Filled by Button as a scene is built and not cleared on a scene load; Click prunes
        /// entries whose object is gone. Names repeat, as Menu does under both PauseWindow and
        /// EndWindow, so which handler runs depends on which window is active.
        /// </summary>
        static readonly List<(GameObject button, Action onClick)> buttons = new List<(GameObject, Action)>();

        /// <summary>
        /// Engine.Settle calls the builder stored under the name Application.LoadLevel was given,
        /// after removing the last scene's objects that are not kept; a name missing here makes
        /// that dictionary lookup throw.
        /// </summary>
        public static void Register()
        {
            Engine.scenes["Intro"] = Intro;
            Engine.scenes["Main_menu"] = MainMenu;
            Engine.scenes["main_scene"] = Level;
        }

        /// <summary>
        /// Runs the handler of the first stored button with this name whose object is active in the
        /// hierarchy, so a button inside a hidden window, such as Resume while PauseWindow is
        /// inactive, only prints that none was found. A scene load a handler asks for happens at
        /// the next Engine.Settle.
        /// </summary>
        public static void Click(string name)
        {
            // UnityEngine.Object converts to false once destroyed, so this drops buttons of scenes
            // already unloaded before any name is compared.
            buttons.RemoveAll(b => !b.button);
            var found = buttons.FirstOrDefault(b => b.button.name == name && b.button.activeInHierarchy);
            // With no match, FirstOrDefault returns a default tuple, whose button is null.
            if (found.button == null) Console.WriteLine("No button " + name + " to click");
            else found.onClick();
        }

        static void Button(GameObject button, Action onClick) => buttons.Add((button, onClick));

        /// <summary>
        /// The parent is set before localPosition, so the position counts from the parent; the
        /// active flag is applied last.
        /// </summary>
        static GameObject Obj(string name, GameObject parent = null, Vector3 position = default, bool active = true, string tag = "Untagged", string layer = "Default")
        {
            GameObject go = new GameObject(name) { tag = tag, layer = LayerMask.NameToLayer(layer) };
            if (parent != null) go.transform.SetParent(parent.transform);
            go.transform.localPosition = position;
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// Built like any other object, then taken out of the scene's roots, so it only serves as
        /// an original for Instantiate; children later parented to it, such as the coin's sprite,
        /// are copied along with it.
        /// </summary>
        static GameObject Prefab(string name, string tag = "Untagged", string layer = "Default") => Engine.Prefab(Obj(name, tag: tag, layer: layer));

        /// <summary>
        /// Inspector values come from the caller's initializer. No message runs here: Engine.Settle
        /// activates the new roots only after the whole builder returns, so every reference between
        /// objects is set before any Awake.
        /// </summary>
        static T Add<T>(GameObject go, T component) where T : Component => Engine.Add(go, component);

        static Text Label(GameObject parent, string name, string text) => Add(Obj(name, parent), new Text { text = text });

        static AudioClip Clip(string name) => new AudioClip { name = name };

        static GameObject MainCamera(Vector3 position, Quaternion rotation)
        {
            GameObject cam = Obj("Main Camera", position: position, tag: "MainCamera");
            cam.transform.rotation = rotation;
            Add(cam, new Camera());
            return cam;
        }

        /// <summary>
        /// Explosion looks up the SoundPlay on this object through the Sounds tag in its Awake.
        /// </summary>
        static SoundPlay Sounds()
        {
            GameObject sounds = Obj("Sounds", tag: "Sounds");
            Add(sounds, new AudioSource());
            return Add(sounds, new SoundPlay());
        }

        /// <summary>
        /// One parent at the origin with a Point child per position, in the given order; the
        /// positions are local to that parent, so they are also world positions.
        /// </summary>
        static Transform Points(string name, params Vector3[] positions)
        {
            GameObject points = Obj(name);
            foreach (Vector3 p in positions) Obj("Point", points, p);
            return points.transform;
        }

        /// <summary>
        /// The Chartboost component's Awake keeps its object across scene loads, so its three audio
        /// sources outlive this scene. SkipIntro's LoadScene is handed the hidden Loading window.
        /// </summary>
        static void Intro()
        {
            GameObject chartboost = Obj("Chartboost");
            Add(chartboost, new ChartboostSDK.Chartboost());
            for (int i = 0; i < 3; i++) Add(chartboost, new AudioSource());     // menu music, track 1, track 2
            MainCamera(Vector3.zero, Quaternion.identity);
            GameObject canvas = Obj("Canvas");
            GameObject loading = Obj("Loading", canvas, active: false);
            LoadScene skip = Add(Obj("SkipIntro", canvas), new LoadScene { LoadWind = loading });
            Button(skip.gameObject, () => skip.LoadCustomScene("Main_menu"));
            GameObject video = Obj("Video");
            Add(video, new AudioSource());
            Add(video, new Video { canvas = canvas });
        }

        /// <summary>
        /// A new list on each call, so the five upgrades never share one list object.
        /// </summary>
        static List<int> Prices() => new List<int> { 100, 250, 500, 1000, 2000 };

        static void MainMenu()
        {
            // Rotate on the camera starts disabled; the Garage and Back buttons call its
            // lerpForward or lerpBack and then enable it.
            Rotate rotate = Add(MainCamera(new Vector3(0, 2, -10), Quaternion.Euler(355, 0, 0)), new Rotate { enabled = false });
            SoundPlay soundPlay = Sounds();
            GameObject canvas = Obj("Canvas");
            // GarageWindow starts hidden, so its Back and Upgrade buttons can't be clicked until
            // Garage shows it.
            GameObject main = Obj("Main", canvas), logo = Obj("Logo", canvas), garage = Obj("GarageWindow", canvas, active: false);
            GameObject loading = Obj("Loading", canvas, active: false);
            Add(main, new Animator());
            Add(logo, new Animator());
            Add(garage, new Animator());
            Add(Obj("PlayerPref"), new PlayerPref { main = main, logo = logo, garage = garage });

            GameObject settingsWindow = Obj("SettingsWindow", canvas);
            Settings settings = Add(Obj("Settings", main), new Settings { Settings_window = settingsWindow });
            Button(settings.gameObject, settings.SettingsON);
            GameObject sound = Obj("Sound", settingsWindow);
            SoundToggle toggle = Add(sound, new SoundToggle { tekstas = Label(sound, "Text", "Sounds ON") });
            Button(sound, toggle.toggleText);
            Twitter twitter = Add(Obj("Twitter", main), new Twitter());
            Button(twitter.gameObject, twitter.tw);
            Youtube youtube = Add(Obj("Youtube", main), new Youtube());
            Button(youtube.gameObject, youtube.you);
            Start start = Add(Obj("Start", main), new Start { LoadWind = loading });
            Button(start.gameObject, start.start);
            // Garage and Back differ only in direction: each starts the camera's move, enables
            // Rotate so it gets Update, and shows or hides the garage window.
            Button(Obj("Garage", main), () => { rotate.lerpForward(); rotate.enabled = true; garage.SetActive(true); });
            Button(Obj("Back", garage), () => { rotate.lerpBack(); rotate.enabled = true; garage.SetActive(false); });

            // The garage: its car, the prices, the balance and the five upgrades
            GameObject car = Obj("GarageCar", position: new Vector3(8, 0, 8));
            // Part1 to Part6 start hidden under the car; parts[0] becomes upgrade1 and so on, so
            // Part6 is upgrade6.
            GameObject[] parts = Enumerable.Range(1, 6).Select(i => Obj("Part" + i, car, active: false)).ToArray();
            UpdateAppearance appearance = Add(car, new UpdateAppearance { upgrade1 = parts[0], upgrade2 = parts[1], upgrade3 = parts[2], upgrade4 = parts[3], upgrade5 = parts[4], upgrade6 = parts[5] });
            GameObject prices = Obj("Prices", garage);
            // Price1 to Price5 are labels under Prices, each with one Coin child; ToArray runs the
            // Select once, so coins[0] sits under Price1.
            GameObject[] coins = Enumerable.Range(1, 5).Select(i => Obj("Coin", Label(prices, "Price" + i, "").gameObject)).ToArray();
            // Each upgrade gets its own price list from Prices, and repair costs 50 at each of its
            // five entries.
            PricesLists priceLists = Add(prices, new PricesLists
            {
                prices1 = Prices(), prices2 = Prices(), prices3 = Prices(), prices4 = Prices(), prices5 = Prices(),
                repairFullPrice = new List<int> { 50, 50, 50, 50, 50 },
                coin1 = coins[0], coin2 = coins[1], coin3 = coins[2], coin4 = coins[3], coin5 = coins[4],
                notEnoughColor = new Color(1, 0.3f, 0.3f, 1)
            });
            GameObject videoButton = Obj("VideoButton", garage);
            Add(videoButton, new Image());
            // The Bank label given as coinsBalance is a child of GarageWindow, not of the button;
            // the two sprites carry only a name.
            CoinsUpdate coinsUpdate = Add(videoButton, new CoinsUpdate { coinsBalance = Label(garage, "Bank", ""), videoReady = new Sprite { name = "video_ready" }, videoNot = new Sprite { name = "video_not_ready" } });
            UpdateAfterPurchase purchase = Add(garage, new UpdateAfterPurchase { buttonTexts = prices, priceLists = priceLists, coinsUpdate = coinsUpdate, appearance = appearance, soundPlay = soundPlay, repair = Clip("repair"), upgrade = Clip("upgrade") });
            // Each lambda call gets its own i, so Upgrade3's button calls buyUpgrade(3); upgrade
            // numbers run from 1 to 5, not from 0.
            Text[] texts = Enumerable.Range(1, 5).Select(i =>
            {
                GameObject upgrade = Obj("Upgrade" + i, garage);
                Button(upgrade, () => purchase.buyUpgrade(i));
                return Label(upgrade, "Text", "");
            }).ToArray();
            // texts[k] is the label of Upgrade k+1, so Upgrade1 shows engine, then fuel, economy,
            // strength and durability in order.
            Add(texts[0].gameObject, new EngineTextUpdate { tekstas = texts[0], priceLists = priceLists });
            Add(texts[1].gameObject, new FuelTextUpdate { tekstas = texts[1], priceLists = priceLists });
            Add(texts[2].gameObject, new EconomyTextUpdate { tekstas = texts[2], priceLists = priceLists });
            Add(texts[3].gameObject, new StrengthTextUpdate { tekstas = texts[3], priceLists = priceLists });
            Add(texts[4].gameObject, new DurabilityTextUpdate { tekstas = texts[4], priceLists = priceLists });

            Transform points = Points("Waypoints", new Vector3(-5, 0, 5), new Vector3(5, 0, 5), new Vector3(5, 0, 10), new Vector3(-5, 0, 10));
            Add(Obj("MenuMonster", position: new Vector3(-5, 0, 5)), new monster_run_menu { points = points.gameObject, speed = 3 });
        }

        /// <summary>
        /// Five multiples of step: Levels(0.1f) gives 0.1, 0.2, 0.3, 0.4 and 0.5, and Levels(0.25f)
        /// gives 0.25 up to 1.25.
        /// </summary>
        static List<float> Levels(float step) => Enumerable.Range(1, 5).Select(i => i * step).ToList();

        /// <summary>
        /// The label is hidden after Low is added, so Engine.Activate skips it at scene load: Low
        /// gets no Awake, OnEnable or Start until the label is set active.
        /// </summary>
        static GameObject Blinking(GameObject hud, string name, string text)
        {
            Text label = Label(hud, name, "");
            Add(label.gameObject, new Low { blinkSpeed = 0.3f, textToBlink = text });
            label.gameObject.SetActive(false);
            return label.gameObject;
        }

        static void Level()
        {
            Add(Obj("GM", tag: "GM"), new GarageManager
            {
                enginePercentage = Levels(0.1f), fuelPercentage = new List<float> { 70, 80, 90, 95, 100 },
                economyPercentage = Levels(0.1f), strengthPercentage = Levels(0.25f), durabilityPercentage = Levels(0.1f),
                damagedEnginePerc = 0.8f, damagedFuelPerc = 0.8f, damagedEconomyPerc = 0.25f, damagedStrengthPerc = 0.8f, damagedDurabilityPerc = 0.25f
            });
            Add(Obj("Floor", position: new Vector3(0, -0.5f, 0), layer: "Floor"), new BoxCollider { size = new Vector3(100, 1, 100) });
            SoundPlay sounds = Sounds();
            Add(Obj("Music"), new MusicControl());

            GameObject effect = Prefab("effect");
            Add(effect, new DestroyEffect { destroyAfter = 1 });
            GameObject bullet = Prefab("bullet");
            Add(bullet, new DestroyEffect { destroyAfter = 2 });
            GameObject fuel = Prefab("fuel");
            // Fuel and coin boxes are triggers; the barrel's is solid, so it gets trigger messages
            // only when it overlaps a trigger box such as the car's attackArea.
            Add(fuel, new BoxCollider { isTrigger = true, size = new Vector3(1, 2, 1) });
            Add(fuel, new Disappear { fuelSound = Clip("fuel"), fuelValue = 20, destroyTime = 10 });
            GameObject barrel = Prefab("barrel");
            Add(barrel, new BoxCollider { size = new Vector3(1, 2, 1) });
            Add(barrel, new Explosion { explosionSound = Clip("explosion"), effect = effect, damage = 100, radius = 5 });
            GameObject coin = Prefab("coin");
            Add(coin, new BoxCollider { isTrigger = true, size = new Vector3(1, 2, 1) });
            Add(coin, new coinRotation { cn = Clip("coin") });
            Add(Obj("sprite", coin), new Renderer());

            // The HUD
            GameObject hud = Obj("HUD");
            Slider healthSlider = Add(Obj("HealthBar", hud), new Slider { value = 100 });
            Slider fuelSlider = Add(Obj("FuelBar", hud), new Slider { value = 60 });
            GameObject scoreBar = Obj("ScoreBar", hud), cashBar = Obj("CashBar", hud);
            Add(Label(scoreBar, "Score", "0").gameObject, new ScoreManager { cashText = Label(cashBar, "Cash", "0") });
            Text waveText = Label(hud, "WaveText", "");
            waveText.color = new Color(1, 1, 1, 0);
            Animator waveAnimator = Add(waveText.gameObject, new Animator());
            Add(waveText.gameObject, new WaveTextFade { fadeSpeed = 2 });
            GameObject lowFuel = Blinking(hud, "LowFuel", "LOW FUEL"), lowHealth = Blinking(hud, "LowHealth", "LOW HEALTH");
            Image left = Add(Obj("DamageLeft", hud), new Image { color = Color.clear });
            Image right = Add(Obj("DamageRight", hud), new Image { color = Color.clear });
            GameObject joystick = Obj("Joystick", hud);
            Add(Obj("Base", joystick), new Image());
            Add(Obj("Stick", joystick), new Image());
            GameObject pause = Obj("Pause", hud), pauseWindow = Obj("PauseWindow", hud, active: false);
            GameObject endWindow = Obj("EndWindow", hud, active: false), loading = Obj("Loading", hud, active: false);
            Text[] endTexts = new[] { "Text1", "Text2", "Text3", "Text4", "Text5", "Score", "Cash" }.Select(n => Label(endWindow, n, "")).ToArray();
            Add(endWindow, new AudioSource());
            Add(endWindow, new SoundPlay());
            Add(endWindow, new Animator());
            end_window end = Add(endWindow, new end_window { text1 = endTexts[0], text2 = endTexts[1], text3 = endTexts[2], text4 = endTexts[3], text5 = endTexts[4], score = endTexts[5], cash = endTexts[6], coins = Clip("coins"), loadImage = loading });
            Add(hud, new appear { endWindow = endWindow });

            // The car
            GameObject car = Obj("car", tag: "Player");
            Add(car, new Rigidbody());
            Add(car, new BoxCollider { center = new Vector3(0, 0.5f, 0), size = new Vector3(1.5f, 1, 3) });
            _ = Add(car, new Animation())["run"];
            // Play is called on the first AudioSource while the scene is still being built, before
            // any script's Awake; fuelPitch and PauseGame are both given this source.
            AudioSource engine = Add(car, new AudioSource());
            engine.Play();
            Add(car, new AudioSource());
            Add(car, new SoundPlay());
            Add(car, new PlayerMovement { soundplay = sounds, startE = Clip("start") });
            Add(car, new PlayerFuel { healthSlider = fuelSlider, lowFuel = lowFuel, joystick = joystick });
            PlayerHealth health = Add(car, new PlayerHealth
            {
                healthSlider = healthSlider, fuelSlider = fuelSlider, joystick = joystick, damageImageLeft = left, damageImageRight = right,
                damageAudio = Clip("damage"), lowHealth = lowHealth, effect = effect, explosionStrength = 10, explosionRadius = 10, canvas = hud,
                pauseBtn = pause, cashBar = cashBar, healthBar = healthSlider.gameObject, fuelBar = fuelSlider.gameObject, scoreBar = scoreBar,
                lowFuel = lowFuel, boom = Clip("boom")
            });
            Add(car, new Joystick { player = car, joystick = joystick });
            // fuelPitch starts disabled, so Engine sends it neither Start nor Update until it is
            // enabled.
            Add(car, new fuelPitch { fuel = engine, enabled = false });
            // A trigger box larger than the car's own box, on the Shootable layer, which is also
            // the monsters' layer.
            GameObject attackArea = Obj("attackArea", car, layer: "Shootable");
            Add(attackArea, new BoxCollider { isTrigger = true, size = new Vector3(2, 2, 3.5f) });
            Add(attackArea, new PlayerAttack());
            Add(MainCamera(new Vector3(0, 12, -8), Quaternion.Euler(55, 0, 0)), new CameraFollow { target = car.transform });

            PauseGame pauseGame = Add(hud, new PauseGame { healthSlider = healthSlider, fuelSlider = fuelSlider, engine = engine });
            // Pause and Resume also show and hide PauseWindow, which is what makes Resume and the
            // pause Menu clickable.
            Button(pause, () => { pauseGame.Pause(); pauseWindow.SetActive(true); });
            Button(Obj("Resume", pauseWindow), () => { pauseGame.Resume(); pauseWindow.SetActive(false); });
            Button(Obj("Menu", pauseWindow), pauseGame.ToMenu);
            Button(Obj("Skip", endWindow), end.skip);
            // The end window's Menu shows Loading before calling ToMenu; the pause window's Menu
            // does not.
            Button(Obj("Menu", endWindow), () => { loading.SetActive(true); pauseGame.ToMenu(); });

            // Waves, pickups and barrels
            GameObject waveManager = Obj("WaveManager", tag: "WaveManager");
            WaveManager waves = Add(waveManager, new WaveManager
            {
                percentage = new List<float> { 1, 1, 1, 1, 1 }, numbers = new List<int> { 0, 0, 0, 0, 0 }, waveText = waveText, anim1 = waveAnimator,
                numOfMonsters = 3, monstersRange = 1, wavesToAddAdditional = 1, wavesToUnlockType = 2, minRangeAdd = 1, maxRangeAdd = 2, daugiklis = 1, maxMonstersOverall = 20
            });
            Transform monsterSpawns = Points("MonsterSpawns", new Vector3(10, 0, 10), new Vector3(-10, 0, 10), new Vector3(10, 0, -10), new Vector3(-10, 0, -10));
            // Five MonsterManagers on the WaveManager object, for types 1 to 5, each with the
            // prefab Monster builds for that type and the same four corner spawns.
            for (int i = 1; i <= 5; i++)
                Add(waveManager, new MonsterManager { playerHealth = health, enemy = Monster(i, coin, fuel, effect, bullet), spawnPoints = monsterSpawns, monsterType = i, waveManager = waves });
            Add(Obj("FuelManager"), new FuelManager { playerHealth = health, fuel = fuel, spawnPoints = Points("FuelSpawns", new Vector3(6, 0, 6), new Vector3(-6, 0, -6)) });
            Add(Obj("BarrelManager"), new BarrelManager { playerHealth = health, barrel = barrel, spawnPoints = Points("BarrelSpawns", new Vector3(-6, 0, 6), new Vector3(6, 0, -6)) });

            Add(Obj("Halo", position: new Vector3(0, 0.1f, 0)), new Halo_rotate());
            GameObject bush = Obj("Bush", position: new Vector3(12, 0, 4));
            _ = Add(bush, new Animation())["idle"];
            Add(bush, new BushAnimation());
        }

        /// <summary>
        /// Builds the prefab for monster type 1 to 5, tagged Monster1 to Monster5, which is how
        /// Explosion finds monsters, on the Shootable layer. Type 2, for example, gets a melee box
        /// dealing 10, 60 health and a score of 20.
        /// </summary>
        static GameObject Monster(int type, GameObject coin, GameObject fuel, GameObject effect, GameObject bullet)
        {
            GameObject monster = Prefab("monster" + type, "Monster" + type, "Shootable");
            Add(monster, new Rigidbody());
            Add(monster, new BoxCollider { center = new Vector3(0, 0.5f, 0) });
            Add(monster, new NavMeshAgent { speed = 1, stoppingDistance = 2.5f });
            Add(Obj("model", monster), new Animator());
            GameObject attack = Obj("attack", monster);
            // Types 1 and 2 attack in melee, 3 and 4 shoot as many bullets as their type, 15
            // degrees apart, and any type above 4 sends a wave.
            if (type <= 2)
            {
                Add(attack, new BoxCollider { isTrigger = true, size = new Vector3(4, 1, 4) });
                Add(attack, new EnemyAttack { timeBetweenAttacks = 1, attackDamage = 5 * type });
            }
            else if (type <= 4)
            {
                Add(attack, new EnemyAttackShootBulletsRadius { bullet = bullet, numberOfBullets = type, angleBetweenBullets = 15, preloadTime = 0.5f, attackSound = Clip("shoot") });
            }
            else
            {
                GameObject wave = Obj("wave", attack, active: false);
                Add(wave, new Animator());
                Add(attack, new EnemyAttackWave { wave = wave, attackDamage = 15, distanceToAttack = 6, preloadTime = 0.5f, explosionStrength = 20, explosionRadius = 4, attackSound = Clip("wave") });
            }
            // Health grows by 20 per type, from 40 to 120, and the score by 10, from 10 to 50.
            Add(monster, new EnemyHealth { coin = coin, fuelBarrel = fuel, effect = effect, puff = Clip("puff"), flat = Clip("flat"), startingHealth = 20 + 20 * type, scoreValue = 10 * type, flatValue = 5 });
            Add(monster, new EnemyMovement());
            return monster;
        }
    }
}
