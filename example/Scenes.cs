/*
 * Builds every scene from code. Register hands SceneManager one builder per scene, and each
 * builder creates GameObjects through the small helpers at the top. It then wires components to
 * one another and fills their fields, some private ones by reflection through Set. GameWorld is
 * the largest builder. It makes three player characters and 25 obstacle patterns, then the sound
 * objects and the UI panels, and ends by filling GameMode's many references. Objects are made in
 * call order, so a lookup such as GameObject.Find in Settings must come after the object it looks
 * for.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

// What Unity's scene files hold: each builder makes the objects that the scripts look up by name or tag and
// sets the fields that they read. Placeholders are empty objects, no art. Build order gives the build index.
public static class Scenes
{
    /// <summary>
    /// X positions of the left, centre and right lanes. Pattern, the lane markers and the tutorial
    /// pieces all index into this, so pieces and lanes line up.
    /// </summary>
    static readonly float[] lanes = { -1f, 0f, 1f };

    /// <summary>
    /// Build indices follow this order: Intro 0, GameWorld 1, Settings 2, CreditsScreen 3,
    /// CharacterSelection 4, Store 5. Loading a scene by number depends on it. Registering a name
    /// again removes the old entry and appends the new one, which moves that scene to the end and
    /// shifts the later indices.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("Intro", Intro);
        SceneManager.Register("GameWorld", GameWorld);
        SceneManager.Register("Settings", Settings);
        // CreditsScreen has no builder method of its own: it is just one object named Credits with
        // the controller on it.
        SceneManager.Register("CreditsScreen", () => Obj("Credits").AddComponent<CreditsScreenController>());
        SceneManager.Register("CharacterSelection", CharacterSelection);
        SceneManager.Register("Store", Store);
    }

    /// <summary>
    /// Every object in these scenes goes through here. The tag defaults to Untagged and active to
    /// true, so objects start active unless a caller passes active: false.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
    {
        GameObject go = new GameObject(name) { tag = tag, activeSelf = active };
        // SetParent with worldPositionStays false keeps local values, and the position is set only
        // after parenting. So x, y and z are relative to the parent when there is one, else world
        // coordinates.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        // The Text sits on a new child object called name, not on parent itself; callers keep the
        // returned Text to fill a script's field.
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Button(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }

    static BoxCollider Box(GameObject go, float sx, float sz, float cz = 0, bool trigger = false)
    {
        // The box is always 1 high and sits on the object's origin, since centre y 0.5 spans y 0
        // to 1. sx and sz give width and depth, and cz shifts the box along z. Example:
        // Box(killArea, 0.8f, 1.5f, -1f) spans local z -1.75 to -0.25.
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(sx, 1, sz);
        box.center = new Vector3(0, 0.5f, cz);
        box.isTrigger = trigger;
        return box;
    }

    // a private [SerializeField] field, as the scene file sets it
    static void Set(object target, string field, object value)
    {
        // If the name is not a field of the target's runtime type, GetField gives null and this
        // line throws NullReferenceException, so the strings passed in must match field names
        // exactly.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    static void Intro()
    {
        // The camera carries the VideoPlayer, and that same VideoPlayer is handed to
        // SwipeScreenController as MMLogoAnimation, so both refer to one player.
        GameObject cam = Obj("Main Camera", tag: "MainCamera");
        cam.AddComponent<Camera>();
        cam.AddComponent<VideoPlayer>();
        cam.AddComponent<VideoLogo>();
        GameObject company = Obj("CompanyProfileInfoPanel");
        company.AddComponent<Animator>();
        SwipeScreenController swipe = Obj("SwipeScreen").AddComponent<SwipeScreenController>();
        swipe.companyProfileInfoPanel = company;
        // ReDirectButton and GameDevButton are children of the company panel; ReDirectButton
        // starts inactive.
        swipe.ReDirectButton = Obj("ReDirectButton", company, active: false);
        swipe.gameDevButton = Obj("GameDevButton", company);
        swipe.arrow = Obj("Arrow");
        swipe.infoCredits = Obj("InfoCredits");
        swipe.swipeUpThingy = Obj("SwipeUp");
        swipe.MMLogoAnimation = cam.GetComponent<VideoPlayer>();
        // transformTraget gets a Text on a child of the swipe object, reading Swipe up.
        swipe.transformTraget = Label("SwipeHint", swipe.gameObject, "Swipe up");
        GameObject play = Obj("PlayButton");
        ButtonAnimation buttons = Obj("Buttons").AddComponent<ButtonAnimation>();
        // TestButons and buttonAnims are parallel one-element arrays: the Animator at index 0 is
        // on the object at index 0.
        buttons.TestButons = new[] { play };
        buttons.buttonAnims = new[] { play.AddComponent<Animator>() };
    }

    // the patterns' pieces
    static GameObject Elf(GameObject pattern, float x, float z)
    {
        // Tagged Target, with a solid 0.5 by 0.5 box at the given lane x and depth z inside the
        // pattern.
        GameObject elf = Obj("Elf", pattern, x, 0, z, "Target");
        elf.AddComponent<Target>();
        elf.AddComponent<Animator>().transitions["Elf_Turn"] = "Elf_Run";
        elf.AddComponent<ParticleSystem>();
        Box(elf, 0.5f, 0.5f);
        return elf;
    }

    static GameObject Blocker(string name, GameObject pattern, float x, float z, float y = 0)
    {
        // Every enemy is built on this: a Blocker-tagged object with a solid 0.8 by 0.5 box. y
        // lifts it, as for TopSmasher at height 2.
        GameObject blocker = Obj(name, pattern, x, y, z, "Blocker");
        Box(blocker, 0.8f, 0.5f);
        return blocker;
    }

    static GameObject Enemy(int kind, GameObject pattern, float x, float z)
    {
        // kind picks the enemy. Values 0 to 7 are named cases; any other value, negatives
        // included, gives the Snowman with Treyvon.
        GameObject e;
        switch (kind)
        {
            case 0:
                e = Blocker("TopSmasher", pattern, x, z, 2);
                e.AddComponent<TopSmasher>();
                break;
            case 1:
                e = Blocker("SideSmasher", pattern, x, z);
                e.transform.localEulerAngles = new Vector3(0, -90, 0); // turned in its lane: its step slides it toward the centre
                e.AddComponent<SideSmasher>();
                break;
            case 2:
                e = Blocker("Tackler", pattern, x, z);
                e.AddComponent<TacklerMovement>();
                break;
            case 3:
                e = Blocker("Yeti", pattern, x, z);
                e.AddComponent<Animator>();
                Obj("SnowSmash", e).AddComponent<ParticleSystem>();
                e.AddComponent<GoingClubbing>();
                break;
            case 4:
                e = Blocker("Penguin", pattern, x, z);
                e.AddComponent<Animator>();
                Obj("MuzzleFlash", e).AddComponent<ParticleSystem>();
                // The projectile has no parent and zero coordinates, so it sits at the world
                // origin before Engine.Prefab. It carries the same Blocker tag and box as the
                // enemies, and MGP gets it as projectile.
                GameObject shot = Engine.Prefab(Blocker("Projectile", null, 0, 0));
                shot.AddComponent<Projectile>();
                e.AddComponent<MGP>().projectile = shot;
                break;
            case 5:
                e = Blocker("Sneaker", pattern, x, z);
                e.AddComponent<Animation>();
                e.AddComponent<ParticleSystem>();
                e.AddComponent<Sneaker>();
                break;
            case 6:
                e = Blocker("Rudolph", pattern, x, z);
                e.AddComponent<Animator>().transitions["Rudeolp_Triggered"] = "Rudeolp_Charge";
                e.AddComponent<ParticleSystem>();
                e.AddComponent<Rudolph>();
                break;
            case 7:
                e = Blocker("SleighBomb", pattern, x, z);
                e.AddComponent<Animator>();
                e.AddComponent<ParticleSystem>();
                // The Sleigh is likewise parentless, at x 0 and z -1, and is handed to
                // ExplodeintoSleigh as slay.
                e.AddComponent<ExplodeintoSleigh>().slay = Engine.Prefab(Blocker("Sleigh", null, 0, -1));
                break;
            default:
                e = Blocker("Snowman", pattern, x, z);
                e.AddComponent<Animation>();
                e.AddComponent<ParticleSystem>();
                // xpos keeps the lane x that the Snowman was placed at.
                e.AddComponent<Treyvon>().xpos = x;
                break;
        }
        return e;
    }

    // pattern i: elves, a blocker and one of the nine enemies, each in its lane, over local z -10..0
    static GameObject Pattern(int i)
    {
        // Lanes rotate with i: the first elf takes lane i%3, the second elf and the blocker share
        // (i+1)%3, and the enemy takes (i+2)%3, so all three lanes are used. Example i = 4: elf at
        // x 0 z -3, then elf and blocker at x 1 (z -8 and -5), and the Penguin, kind 4, at x -1 z
        // -6.
        GameObject pattern = Engine.Prefab(Obj("Pattern" + i, tag: "Moving"));
        Elf(pattern, lanes[i % 3], -3);
        Elf(pattern, lanes[(i + 1) % 3], -8);
        Blocker("Blocker", pattern, lanes[(i + 1) % 3], -5);
        // Over the 25 patterns, kinds 0 to 6 appear three times each and kinds 7 and 8 twice each.
        Enemy(i % 9, pattern, lanes[(i + 2) % 3], -6);
        return pattern;
    }

    // a player character: its body (a trigger) and the kill area in front of it
    static GameObject Character(string name)
    {
        // Each character is its own root passed through Engine.Prefab. Only the body box is a
        // trigger; the KillArea child's box is solid.
        GameObject character = Engine.Prefab(Obj(name));
        character.AddComponent<Animation>();
        Box(character, 0.6f, 0.6f, 0, true);
        character.AddComponent<PlayerBlockerDetection>();
        GameObject killArea = Obj("KillArea", character);
        Box(killArea, 0.8f, 1.5f, -1f);
        killArea.AddComponent<KillArea>();
        // KillArea and SquishyElfy sit on the same object as the kill area's box.
        killArea.AddComponent<SquishyElfy>();
        return character;
    }

    static void GameWorld()
    {
        // Order matters. Index 0, Santa, becomes activeCharacter, and the same order fills
        // ScrollRectSnap.prefab, which is indexed by the CharacterSelected PlayerPrefs value.
        List<GameObject> characters = new List<GameObject> { Character("Santa"), Character("The Gladiator"), Character("Samurai Drac") };

        // The tag is gameController with a lower-case g; Unity compares tags case-sensitively, so
        // a lookup must use this spelling.
        GameObject controller = Obj("GameController", tag: "gameController");
        controller.AddComponent<GlobalControl>();
        controller.AddComponent<ScrollRectSnap>().prefab = characters.ToArray();
        controller.AddComponent<Purchaser>();

        GameObject manager = Obj("GameManager", tag: "GameManager");
        GameMode gm = manager.AddComponent<GameMode>();
        manager.AddComponent<AndroidBack>();
        manager.AddComponent<AdManager>();
        // AndroidBack fetches MainMenuPanelController with GetComponent on its own object, so both
        // must stay on GameManager.
        MainMenuPanelController menu = manager.AddComponent<MainMenuPanelController>();

        // Camera at height 3 and 5 units along +z; CameraShake jitters around this local position
        // and restores it.
        GameObject cam = Obj("Main Camera", null, 0, 3, 5, "MainCamera");
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraShake>();

        GameObject sounds = Obj("Sounds");
        // This array's order is the index scheme. SFXPlayer takes entries by index: 0 Woosh, 1
        // jumpsfx, 2 ElfChuckle, 5 SantaHitBlocker, 6 Death, 7 crusher, 12 sneaker, 14
        // Snowman_Audio. Inserting or removing a name shifts those indices.
        string[] effects = { "Woosh", "jumpsfx", "ElfChuckle", "ElfSmash", "ElfSquish_2", "SantaHitBlocker", "Death", "crusher",
            "reindeer_grunt", "reindeer_gallop", "penguinsquack", "PenguinShot", "sneaker", "yeti_growl", "Snowman_Audio", "snowman_lane_shift" };
        AudioSource[] sfx = effects.Select(n => Obj(n, sounds).AddComponent<AudioSource>()).ToArray();
        SoundController sound = sounds.AddComponent<SoundController>();
        sound.bagroundMusic = Obj("Music", sounds).AddComponent<AudioSource>();
        SFXPlayer player = sounds.AddComponent<SFXPlayer>();
        player.sneaker = sfx[12];
        player.elf = sfx[2];
        player.crusher = sfx[7];
        player.sinisterSnowman = sfx[14];
        player.santahitsblocker = sfx[5];
        player.jump = sfx[1];
        player.swoosh = sfx[0];
        player.death = sfx[6];
        GameObject click = Obj("ButtonClick");
        // sfxSound holds the 16 effects in order, then the button click at index 16.
        sound.sfxSound = sfx.Append(click.AddComponent<AudioSource>()).ToArray();
        click.AddComponent<ButtonClickSound>();
        Obj("DeathFlash").AddComponent<Animation>();

        // Lane marker objects at x -1, 0 and 1, whose transforms go to SantaControll.
        GameObject[] lane = { Obj("LeftLane", null, lanes[0]), Obj("CenterLane", null, lanes[1]), Obj("RightLane", null, lanes[2]) };
        GameObject playerController = Obj("PlayerController", tag: "Player");
        SantaControll santa = playerController.AddComponent<SantaControll>();
        santa.leftLane = lane[0].transform;
        santa.centerLane = lane[1].transform;
        santa.rightLane = lane[2].transform;
        playerController.AddComponent<SwipeManager>();
        playerController.AddComponent<Rigidbody>();
        playerController.AddComponent<ParticleSystem>();
        Obj("trail", playerController).AddComponent<ParticleSystem>();
        GameObject spawn = Obj("CharacterPrefab", playerController);
        spawn.AddComponent<Animation>();

        // The tutorial pattern is a scene object, not a prefab. It sits at z -2, tagged Moving
        // like the patterns, with an elf in the centre lane, the blocker on the left and an elf on
        // the right.
        GameObject tutorial = Obj("TutorialPattern", null, 0, 0, -2, "Moving");
        Elf(tutorial, lanes[1], -4);
        Blocker("Blocker", tutorial, lanes[0], -6);
        Elf(tutorial, lanes[2], -8);
        // FirstTile goes through Engine.Prefab like the patterns and holds one elf in the left
        // lane.
        GameObject firstTile = Engine.Prefab(Obj("FirstTile", tag: "Moving"));
        Elf(firstTile, lanes[0], -4);

        // the UI
        GameObject canvas = Obj("Canvas");
        // Only MainMenuPanel, GamePlayPanel and CharacterCanvas start active; every other panel is
        // made with active: false. The resume countdown panel is a child of the pause panel.
        GameObject characterCanvas = Obj("CharacterCanvas", canvas);
        characterCanvas.AddComponent<ChangeScene>().canvas = characterCanvas;
        characterCanvas.AddComponent<PurchaseProduct>().textOfCharacter = Label("CharacterName", characterCanvas, "Samurai Drac");
        GameObject mainMenu = Obj("MainMenuPanel", canvas);
        GameObject gamePlay = Obj("GamePlayPanel", canvas);
        GameObject pause = Obj("PausePanel", canvas, active: false);
        // SettingsUI fills the panel and returns it, so the same builder also serves the Settings
        // scene.
        GameObject settings = SettingsUI(Obj("SettingsPanel", canvas, active: false));
        GameObject countdown = Obj("ResumeCountdownPanel", pause, active: false);
        GameObject continuePanel = Obj("ContinuePanel", canvas, active: false);
        GameObject deathPanel = Obj("DeathPanel", canvas, active: false);
        GameObject highScore = Obj("HighScorePanel", canvas, active: false);
        GameObject pausedCountdown = Obj("CountdownPausePanel", canvas, active: false);
        Obj("LeaderboardButton", mainMenu).AddComponent<LeaderboardsController>();

        menu.MainMenuPanel = mainMenu;
        menu.SettingsPanel = settings;
        menu.GamePlayPanel = gamePlay;
        menu.PausePanel = pause;
        menu.sfxButton = Obj("PauseSfxButton", pause);
        menu.bGButton = Obj("PauseMusicButton", pause);
        menu.resumebtn = Obj("ResumeButton", pause);
        menu.menubtn = Obj("MenuButton", pause);
        menu.countdown = countdown;
        menu.countdownTxt = Label("ResumeCountdown", countdown);
        menu.gameManager = manager;
        menu.gamemode = gm;
        menu.logo = Obj("Logo", canvas, active: false);
        menu.logo.AddComponent<Animation>();
        menu.StoreButton = Button("StoreButton", mainMenu);

        gm.speed = 50;
        gm.paytoContinueAmount = 10;
        // 25 patterns, Pattern(0) through Pattern(24), each its own prefab.
        gm.patterns = Enumerable.Range(0, 25).Select(Pattern).ToList();
        gm.spawnPoint = Obj("SpawnPoint", null, 0, 0, -10).transform;
        gm.spawnFirstRun = Obj("SpawnFirstRun").transform;
        gm.firstTile = firstTile;
        gm.playerCharacters = characters;
        // activeCharacter is the same object as characters[0], not a copy.
        gm.activeCharacter = characters[0];
        gm.playerController = playerController;
        gm.PlayerSpawn = spawn.transform;
        gm.TutorialPat = tutorial;
        gm.CharacterCanvas = characterCanvas;
        gm.ui_Killcount = Label("KillCount", gamePlay, "0");
        gm.GPCurrentScore = Label("CurrentScore", gamePlay, "0");
        gm.GPnewTop = Label("GPNewTop", gamePlay);
        gm.TotalPresentsTextGP = Label("PresentsGP", gamePlay);
        gm.newTop = Label("NewTop", mainMenu);
        gm.TotalPresentsTextCS = Label("PresentsCS", characterCanvas);
        gm.characterpanelButton = Button("CharacterPanelButton", mainMenu);
        // These three fields are set by name through Set rather than by plain assignment;
        // GamePlayPanel gets the same object that menu.GamePlayPanel holds.
        Set(gm, "continuePanel", continuePanel);
        Set(gm, "deathPanel", deathPanel);
        Set(gm, "GamePlayPanel", gamePlay);
        gm.countDownForAd = Label("AdCountdown", continuePanel);
        gm.watchAd = Obj("WatchAdButton", continuePanel).AddComponent<Animator>();
        gm.paywithpresentsButton = Button("PayWithPresentsButton", continuePanel);
        // DeathScreenManager and GameMode each get their own label on the death panel: DeathScore
        // and EndScore.
        deathPanel.AddComponent<DeathScreenManager>().deathscreenScorelable = Label("DeathScore", deathPanel);
        gm.EndScoreText = Label("EndScore", deathPanel);
        gm.BonusButton = Button("BonusButton", deathPanel);
        gm.presentsAdBar = Obj("PresentsAdBar", deathPanel);
        gm.OverallPresentScoreDS = Obj("OverallPresentScore", deathPanel);
        gm.OverallPresentScoreDS.AddComponent<Animator>();
        gm.TotalPresentsText = Label("TotalPresents", deathPanel);
        gm.HighScorePanel = highScore;
        gm.highScoreText = Label("HighScore", highScore);
        gm.TuteRewardPanel = Obj("TuteRewardPanel", canvas, active: false);
        gm.DuplicateCharlReward = Obj("DuplicateCharRewardPanel", canvas, active: false);
        gm.CountdownPausePanel = pausedCountdown;
        gm.countdownTxt = Label("Countdown", pausedCountdown);
    }

    // the settings, a panel in GameWorld and the Settings scene
    static GameObject SettingsUI(GameObject root)
    {
        // Each Sprite is made only from a name; the buttons and the popup panel are children of
        // root.
        root.AddComponent<Animation>();
        SettingsController settings = root.AddComponent<SettingsController>();
        settings.totalPresentCountText = Label("SettingsPresents", root);
        settings.sfxOnButton = new Sprite("sfx_on");
        settings.sfxMutebutton = new Sprite("sfx_mute");
        settings.bGOnButton = new Sprite("music_on");
        settings.bGMuteButton = new Sprite("music_mute");
        settings.SfxButton = Obj("SfxButton", root).AddComponent<Image>();
        settings.bGButton = Obj("MusicButton", root).AddComponent<Image>();
        settings.adRemoveButton = Button("RemoveAdsButton", root);
        settings.purchased = new Sprite("purchased");
        settings.purchaserPopup = Obj("PurchasedPopupPanel", root, active: false);
        settings.notificationOff = new Sprite("notification_off");
        settings.notificationOn = new Sprite("notification_on");
        settings.notificationOnButton = Button("NotificationButton", root);
        return root;
    }

    static void Settings()
    {
        // Here sfxSound holds only the button click, unlike GameWorld's 17 sources.
        SettingsUI(Obj("Settings"));
        GameObject sounds = Obj("Sounds");
        SoundController sound = sounds.AddComponent<SoundController>();
        GameObject click = Obj("ButtonClick", sounds);
        sound.sfxSound = new[] { click.AddComponent<AudioSource>() };
        click.AddComponent<ButtonClickSound>();
        sound.bagroundMusic = Obj("Music", sounds).AddComponent<AudioSource>();
        Obj("Store").AddComponent<Purchaser>();
        // GameObject.Find looks up by name, so this must run after SettingsUI has made
        // RemoveAdsButton. Find gives null when no active object has that name, and AddComponent
        // would then throw.
        GameObject.Find("RemoveAdsButton").AddComponent<CalltheFunction>();
    }

    static void CharacterSelection()
    {
        GameObject characters = Obj("Characters");
        // The three characters sit at x 0, 0.8 and 1.6 as children of Characters, in the same
        // order as GameWorld's list.
        characters.AddComponent<SwipeForth>().CharacterPrefabs = new[] { "Santa", "The Gladiator", "Samurai Drac" }
            .Select((n, i) => Obj(n, characters, i * 0.8f)).ToArray();
        GameData data = characters.AddComponent<GameData>();
        // Texthighscore and stringText are filled by name through Set.
        Set(data, "Texthighscore", Label("HighScoreText", characters));
        Set(data, "stringText", Label("HighScoreString", characters));
        characters.AddComponent<SaveScript>();
        characters.AddComponent<CharacterReward>();
        // This ChangeScene gets no canvas, unlike the one on GameWorld's CharacterCanvas.
        Obj("BackButton").AddComponent<ChangeScene>();
    }

    static void Store()
    {
        // A StoreController, a Purchaser on its own object, and a buy button whose PurchaseProduct
        // label reads Samurai Drac.
        Obj("StoreCanvas").AddComponent<StoreController>();
        Obj("Store").AddComponent<Purchaser>();
        GameObject buy = Obj("BuyButton");
        buy.AddComponent<PurchaseProduct>().textOfCharacter = Label("CharacterName", buy, "Samurai Drac");
    }
}
