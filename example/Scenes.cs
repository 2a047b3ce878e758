// The scenes, built as Unity would load them: objects named after their class, the inspector's
// values set, and the art as blank placeholder materials named after the skin and limb.
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public static class Scenes
{
    /// <summary>
    /// Set by Program.Start before the first scene loads and copied into each main menu's
    /// WWWLoader.
    /// </summary>
    public static string releaseInfoURL;
    /// <summary>
    /// The order here fixes both the material order in every preset and the renderer order under
    /// each holder; LoadPreset pairs them by index, so the two stay aligned.
    /// </summary>
    static readonly string[] limbs = { "Head", "Body" };
    /// <summary>
    /// Arguments are id, name, stars, drop chance, then damage, jump and rotate multipliers; each
    /// id equals the skin's position here, and Stickman builds preset i from skins[i].
    /// </summary>
    static readonly OutfitSkin[] skins =
    {
        Skin(0, "Stickman", 1, 0.4f, 1f, 1f, 1f),
        Skin(1, "Ninja", 2, 0.3f, 1f, 1.2f, 1.1f),
        Skin(2, "Knight", 3, 0.2f, 1.25f, 0.9f, 1f),
        Skin(3, "Robot", 5, 0.1f, 1.5f, 1f, 1.3f),
    };

    /// <summary>
    /// Runs while EngineHost is building, so Enable wakes nothing until every field is wired; the
    /// managers made first exist in every scene, then the scene's own objects follow.
    /// </summary>
    public static void Build(string name)
    {
        Add<UIFader>("UIFader");
        Add<KeyEventHandler>("KeyEventHandler");
        SoundManager sound = Add<SoundManager>("SoundManager");
        sound.audioSource = sound.gameObject.AddComponent<AudioSource>();
        // A clip carries only a name, which is what playing it prints.
        sound.clickSound = new AudioClip { name = "click" };
        sound.purchaseSound = new AudioClip { name = "purchase" };
        sound.drummRollSound = new AudioClip { name = "drumm_roll" };
        Add<AdvertsHandler>("AdvertsHandler");
        DialogWindowsController dialogs = Add<DialogWindowsController>("DialogWindowsController");
        // The error window starts hidden; CreateDefaultErrorWindow fills its text and shows it.
        dialogs.errorWindow = Ui<Image>("ErrorWindow", dialogs.transform, false).gameObject;
        dialogs.errorText = Ui<Text>("ErrorText", dialogs.errorWindow.transform);
        // Any name but MainMenu builds a level, and only TutorialLevel adds the tutorial manager.
        if (name == "MainMenu")
        {
            MainMenu();
        }
        else
        {
            Level(name == "TutorialLevel");
        }
    }

    static void MainMenu()
    {
        MainMenuCanvas canvas = Add<MainMenuCanvas>("MainMenuCanvas");
        // The version and countdown texts sit in the group shown by default; both mode menus start
        // hidden.
        canvas.defaultGroup = Obj("DefaultGroup", canvas.transform);
        canvas.leftTimeText = Ui<Text>("LeftTimeText", canvas.defaultGroup.transform);
        canvas.versionText = Ui<Text>("VersionText", canvas.defaultGroup.transform);
        canvas.parkourModeMenu = Add<ParkourModeMenu>("ParkourModeMenu", canvas.transform, false);
        canvas.parkourModeMenu.mainCanvas = canvas;
        canvas.parkourModeMenu.infoText = Ui<Text>("InfoText", canvas.parkourModeMenu.transform);
        canvas.killerModeMenu = Add<KillerModeMenu>("KillerModeMenu", canvas.transform, false);
        canvas.killerModeMenu.mainCanvas = canvas;
        // Example: 20 parkour buttons, ParkourButton_0 to ParkourButton_19, showing 1 to 20, and
        // 21 killer buttons; the counts match the level arrays below, so button i and levels[i]
        // share an index.
        canvas.parkourModeMenu.levelButtons = Buttons("ParkourButton_", 20, LevelType.parkour, canvas);
        canvas.killerModeMenu.levelButtons = Buttons("KillerButton_", 21, LevelType.killer, canvas);
        canvas.parkourLevels = Levels(20, LevelType.parkour);
        canvas.killerLevels = Levels(21, LevelType.killer);
        canvas.wwwLoader = Add<WWWLoader>("WWWLoader");
        canvas.wwwLoader.releaseInfoURL = releaseInfoURL;
        canvas.wwwLoader.mainMenuCanvas = canvas;

        MainMenuWorldHandler world = Add<MainMenuWorldHandler>("MainMenuWorldHandler");
        // The enemy is built like any object, then taken out of the scene list, so it is never
        // woken, updated or destroyed by a load and is reached only through enemyPrefab.
        Renderer enemy = Add<Renderer>("Enemy");
        enemy.material = new Material { name = "Enemy" };
        EngineHost.objects.Remove(enemy.gameObject);
        world.enemyPrefab = enemy.transform;
        world.minMaxXYSpawnArea = new Vector4(-8, 8, 2, 6);
        world.spawnRate = new Vector2(0.5f, 1.5f);
        world.circularSaws = new[] { Add<HingeJoint>("Saw_0", world.transform), Add<HingeJoint>("Saw_1", world.transform) };
        foreach (HingeJoint saw in world.circularSaws)
        {
            // The motor is assigned as a whole struct, since HingeJoint.motor returns a copy and a
            // field write on that copy would not compile.
            saw.motor = new JointMotor { targetVelocity = 100 };
        }
    }

    static LevelButton[] Buttons(string prefix, int count, LevelType type, MainMenuCanvas canvas)
    {
        Transform menu = type == LevelType.parkour ? canvas.parkourModeMenu.transform : canvas.killerModeMenu.transform;
        var buttons = new LevelButton[count];
        for (int i = 0; i < count; i++)
        {
            // Each button is an Image with a LevelButton added; Lock starts shown while Number and
            // Completed start hidden.
            LevelButton button = buttons[i] = Ui<Image>(prefix + i, menu).gameObject.AddComponent<LevelButton>();
            button.type = type;
            button.id = i;
            button.parkourModeMenu = canvas.parkourModeMenu;
            button.killerModeMenu = canvas.killerModeMenu;
            button.lockImage = Ui<Image>("Lock", button.transform);
            button.levelNumberText = Ui<Text>("Number", button.transform, false);
            // Labels count from 1: id 0 shows "1".
            button.levelNumberText.text = (i + 1).ToString();
            button.levelCompletedGroup = Ui<Image>("Completed", button.transform, false).gameObject;
        }
        return buttons;
    }

    static LevelInfo[] Levels(int count, LevelType type)
    {
        var levels = new LevelInfo[count];
        for (int i = 0; i < count; i++)
        {
            // Example: level 0 pays 100 on its first pass, level 19 pays 100 + 50 * 19 = 1050.
            levels[i] = new LevelInfo { type = type, firstPassReward = 100 + 50 * i };
        }
        return levels;
    }

    static void Level(bool tutorial)
    {
        // The game canvas needs no wiring, only the CanvasRenderer that its fades set.
        Ui<GameCanvas>("GameCanvas", null);
        // The outfit shop starts hidden.
        OutfitCanvas outfit = Add<OutfitCanvas>("OutfitCanvas", null, false);
        outfit.outfitCanvasAnimator = outfit.gameObject.AddComponent<Animator>();
        // Each level gets its own list, though the OutfitSkin objects in it are shared.
        outfit.skins = new List<OutfitSkin>(skins);
        outfit.moneyText = Ui<Text>("MoneyText", outfit.transform);
        PreviewGroup preview = outfit.previewGroup = Add<PreviewGroup>("PreviewGroup", outfit.transform);
        preview.previewSkinName = Ui<Text>("SkinName", preview.transform);
        preview.standartSkinNameTextColor = new Color(1, 1, 1);
        preview.starEnabledColor = new Color(1, 0.8f, 0);
        preview.starDisabledColor = new Color(0.3f, 0.3f, 0.3f);
        preview.stars = new Image[5];
        // Five stars, the most any skin here has (Robot).
        for (int i = 0; i < 5; i++)
        {
            preview.stars[i] = Ui<Image>("Star_" + i, preview.transform);
        }
        preview.damageMultiplierText = Ui<Text>("DamageText", preview.transform);
        preview.jumpForceMultiplierText = Ui<Text>("JumpText", preview.transform);
        preview.rotateForceMultiplierText = Ui<Text>("RotateText", preview.transform);
        // The shop preview is a full stickman with its own presets, dressed in skin 0 like the
        // player.
        outfit.previewStickmanOutfit = Stickman(Obj("PreviewStickman", outfit.transform));
        outfit.previewStickmanAnimator = outfit.previewStickmanOutfit.gameObject.AddComponent<Animator>();
        outfit.rollGroup = Add<RollGroup>("RollGroup", outfit.transform);
        outfit.rollGroup.outfitCanvas = outfit;
        outfit.rollGroup.rollItemsAnimator = outfit.rollGroup.gameObject.AddComponent<Animator>();
        outfit.rollBuyGroupRoot = Obj("RollBuyGroup", outfit.transform, false);
        outfit.usualBuyGroup = Ui<Image>("UsualBuyGroup", outfit.rollBuyGroupRoot.transform).gameObject;
        outfit.unlockedAllBuyGroup = Ui<Image>("UnlockedAllBuyGroup", outfit.rollBuyGroupRoot.transform, false).gameObject;
        Add<OutfitCanvasCallback>("OutfitCanvasCallback", outfit.transform).outfitCanvas = outfit;
        // The player is a root stickman whose PlayerController holds the same OutfitManager, so a
        // preset it loads dresses this body.
        OutfitManager playerOutfit = Stickman(Obj("Player"));
        playerOutfit.gameObject.AddComponent<PlayerController>().outfitManager = playerOutfit;
        if (tutorial)
        {
            // Closing menu 3 marks the tutorial passed.
            Add<TutorialManager>("TutorialManager").tutorialEndMenuID = 3;
        }
    }

    /// <summary>An OutfitManager with a renderer a limb, wearing skin 0.</summary>
    static OutfitManager Stickman(GameObject body)
    {
        // Example: with four skins and two limbs, preset 1 holds the materials ninja_Head and
        // ninja_Body.
        OutfitManager outfit = body.AddComponent<OutfitManager>();
        outfit.limbsHolder = Obj("Limbs", body.transform).transform;
        outfit.outfitPresets = new OutfitPreset[skins.Length];
        for (int i = 0; i < skins.Length; i++)
        {
            outfit.outfitPresets[i] = new OutfitPreset { materials = new Material[limbs.Length] };
            for (int limb = 0; limb < limbs.Length; limb++)
            {
                outfit.outfitPresets[i].materials[limb] = new Material { name = skins[i].operationalName + "_" + limbs[limb] };
            }
        }
        foreach (string limb in limbs)
        {
            // One renderer a limb, added in limbs order, so the i-th renderer takes materials[i].
            Add<Renderer>(limb, outfit.limbsHolder);
        }
        // Dresses the body in skin 0 at build time, before any script wakes.
        outfit.LoadPreset(outfit.limbsHolder, outfit.outfitPresets[0]);
        return outfit;
    }

    static OutfitSkin Skin(int id, string name, int stars, float dropChance, float damage, float jump, float rotate)
    {
        // Shop and manager ids both take the id; operationalName, the lowercase name, goes into
        // material names.
        return new OutfitSkin
        {
            outfitManagerID = id,
            outfitShopID = id,
            operationalName = name.ToLowerInvariant(),
            displayName = name,
            starsCount = stars,
            dropChance = dropChance,
            skinSkills = new SkinSkills { damageMultiplier = damage, jumpForceMultiplier = jump, rotateForceMultiplier = rotate },
        };
    }

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // A null parent makes a root, which LoadScene wakes after the build.
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>An interface element: Unity gives each one a CanvasRenderer, which the fades set.</summary>
    static T Ui<T>(string name, Transform parent, bool active = true) where T : Component, new()
    {
        T element = Add<T>(name, parent, active);
        element.gameObject.AddComponent<CanvasRenderer>();
        return element;
    }
}
