// Builds what Unity would load from the game's scene and asset files: the scene objects, the
// prefabs and popups under the Resources paths the code asks for, and the inventory item assets.
// The art is blank placeholders. There is no game logic here, only objects and their fields.
using Core.Audio;
using Core.GDPR;
using Core.Utils;
using UI;
using UI.Popups;
using UnityEngine;
using UnityEngine.UI;

public static class SceneBuilder
{
    /// <summary>
    /// Every row, animals included, becomes a PlayerModelAccessor in ThemeManager; only the exact
    /// word "yes" makes an item unlocked by default.
    /// </summary>
    private static readonly string[][] ITEMS =
    {
        // clientID, localisation key, default unlocked
        new[] { "player_model_worker", "Character.Worker", "yes" },
        new[] { "player_model_panda", "Character.Panda", "yes" },
        new[] { "player_model_duck", "Character.Duck", "yes" },
        new[] { "player_model_kid", "Character.Kid", "no" },
        new[] { "player_model_gift", "Character.Gift", "no" },
        new[] { "animal_dog", "Animal.Dog", "no" },
        new[] { "animal_cat", "Animal.Cat", "no" }
    };

    /// <summary>
    /// Builds the scene and brings it to life: the world, then the canvas, then Bootstrap.
    /// </summary>
    public static void Build()
    {
        // The roots start inactive, so components added while their fields are still being set
        // stay inactive until the three SetActive calls at the end: world, then canvas, then
        // bootstrap.
        GameObject world = Root("World");
        GameObject canvas = Root("Canvas");
        GameObject bootstrap = Root("Bootstrap");
        // The consent version is fixed to "1" for everything this host builds.
        GDPRData gdprData = ScriptableObject.CreateInstance<GDPRData>();
        gdprData.version = "1";
        // The Canvas component is created inline and handed straight to the bootstrap, together
        // with the theme manager prefab that holds every item accessor.
        Add<PlankBootstrap>(bootstrap, "m_canvas", Add<Canvas>(canvas), "m_gdprData", gdprData, "m_prefabThemeManager", ThemeManager());
        BuildWorld(world.transform);
        // The screens come before the start screen because the start screen's bonus prize needs
        // the reward screen that BuildScreens returns.
        XPRewardScreen reward = BuildScreens();
        BuildStartScreen(reward);
        BuildPopups();
        world.SetActive(true);
        canvas.SetActive(true);
        bootstrap.SetActive(true);
    }

    private static GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    private static GameObject Node(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the node's local position, rotation and scale, so it sits at its
        // parent's origin.
        go.transform.SetParent(parent, false);
        return go;
    }

    private static GameObject Prefab(string name)
    {
        // The object is passed through Engine.MakeAsset, and whatever MakeAsset returns is used as
        // the prefab.
        return Engine.MakeAsset(new GameObject(name));
    }

    /// <summary>
    /// Adds the component and sets its serialized fields, given as name, value pairs.
    /// </summary>
    private static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        T component = go.AddComponent<T>();
        // The fields alternate name and value and are applied in order: Add<Text>(go, "text",
        // "Hi") sets the field named text to "Hi" through Engine.SetField.
        for (int i = 0; i < fields.Length; i += 2)
        {
            Engine.SetField(component, (string)fields[i], fields[i + 1]);
        }
        return component;
    }

    private static Text Label(string name, Transform parent, string text = "")
    {
        // The default text is empty, and Print skips empty texts, so an unfilled label stays off
        // the printout until the game writes to it.
        return Add<Text>(Node(name, parent), "text", text);
    }

    private static Image Picture(string name, Transform parent)
    {
        return Add<Image>(Node(name, parent));
    }

    /// <summary>
    /// A node with a button, which the host's click needs.
    /// </summary>
    private static GameObject Tap(string name, Transform parent)
    {
        // The button sits on a new node named after the button, which is the name Click matches.
        return Add<Button>(Node(name, parent)).gameObject;
    }

    private static UIAnimator Animated(GameObject go)
    {
        // The Animator goes onto the object first, then the UIAnimator, which is returned.
        go.AddComponent<Animator>();
        return go.AddComponent<UIAnimator>();
    }

    private static GameObject ThemeManager()
    {
        InventoryItemAccessor[] accessors = new InventoryItemAccessor[ITEMS.Length];
        for (int i = 0; i < ITEMS.Length; i++)
        {
            PlayerModelAccessor accessor = ScriptableObject.CreateInstance<PlayerModelAccessor>();
            // The accessor's name and clientID both take the first column, so "player_model_duck"
            // serves as both.
            accessor.name = accessor.clientID = ITEMS[i][0];
            accessor.localisationKey = ITEMS[i][1];
            accessor.isDefault = ITEMS[i][2] == "yes";
            // The sprite is named after the clientID, so an image showing an item prints as that
            // item's ID.
            accessor.displayImage = new Sprite { name = accessor.clientID };
            // Each item has its own turning clip, named clientID plus "_turn", while the non-vocal
            // turning clip and the falling clip are shared by all items.
            accessor.turningSounds = new[] { new AudioClipReference { clipName = accessor.clientID + "_turn" } };
            accessor.nonVocalTurningSounds = new[] { new AudioClipReference { clipName = "turn" } };
            accessor.fallingSounds = new[] { new AudioClipReference { clipName = "fall" } };
            // Each model is a kinematic body with a 1-high box centred at 0.5, so the box rests on
            // the model's origin.
            GameObject model = Prefab("Model_" + accessor.clientID);
            Add<Rigidbody>(model, "isKinematic", true);
            Add<BoxCollider>(model, "center", new Vector3(0f, 0.5f, 0f), "size", new Vector3(0.5f, 1f, 0.5f));
            SkinnedMeshRenderer renderer = Add<SkinnedMeshRenderer>(model);
            // The order matters: Print reads material 1 as the body, so Outline must stay first
            // and Body second.
            renderer.sharedMaterials = new[] { new Material("Outline"), new Material("Body") };
            accessor.playerModel = Add<PlayerModel>(model, "m_anim", Animated(model), "m_renderer", renderer);
            accessors[i] = accessor;
        }
        GameObject themeManager = Prefab("ThemeManager");
        Add<InventoryItemThemeManager>(themeManager, "m_items", accessors);
        return themeManager;
    }

    private static Platform BuildPlatform(GameObject go, bool isStart, Prize prize, Cage cage)
    {
        // The box is centred half a unit below the origin with height 1, so its top face lies at
        // the platform's position.
        Add<BoxCollider>(go, "center", new Vector3(0f, -0.5f, 0f), "size", new Vector3(1.5f, 1f, 1.5f));
        // The three trigger cubes are nested around the platform origin: PERFECT is the smallest
        // at 0.2 wide, GOOD the largest at 1.
        ScoreMarker[] markers =
        {
            Marker(go, ScoreMarker.Grade.PERFECT, 0.2f),
            Marker(go, ScoreMarker.Grade.GREAT, 0.6f),
            Marker(go, ScoreMarker.Grade.GOOD, 1f)
        };
        return Add<Platform>(go, "m_isStartPlatform", isStart, "m_bounceCurve", AnimationCurve.Linear(0f, 0f, 1f, 1f),
            "m_scoreMarkers", markers, "m_prizePrefab", prize, "m_cagePrefab", cage);
    }

    private static ScoreMarker Marker(GameObject platform, ScoreMarker.Grade grade, float width)
    {
        // The node name joins the grade and "Marker", giving for example PERFECTMarker.
        GameObject marker = Node(grade + "Marker", platform.transform);
        BoxCollider box = Add<BoxCollider>(marker, "isTrigger", true, "size", new Vector3(width, width, width));
        return Add<ScoreMarker>(marker, "m_grade", grade, "m_collider", box);
    }

    private static void BuildWorld(Transform world)
    {
        GameObject pawnObject = Node("PlayerPawn", world);
        // The pawn's ModelContainer child is the node Print reads to find the worn model.
        pawnObject.tag = "Player";
        PlayerPawn pawn = Add<PlayerPawn>(pawnObject, "m_throwPower", 1f, "m_spinPower", 1f,
            "m_modelContainer", Node("ModelContainer", pawnObject.transform).transform,
            "m_animCurve", AnimationCurve.Linear(0f, 0f, 1f, 1f), "m_jumpTurnSpeed", 4f, "m_heartAnim", Prefab("Heart"));

        // One Animal prefab is shared: cages hold it as their caged controller, and the trail
        // spawns it for followers.
        GameObject followObject = Prefab("Animal");
        FollowController follow = Add<FollowController>(followObject);
        GameObject cageObject = Prefab("Cage");
        Cage cage = Add<Cage>(cageObject, "m_anim", Animated(cageObject), "m_cagedControllerPrefab", follow);
        GameObject prizeObject = Prefab("Prize");
        Add<BoxCollider>(prizeObject, "isTrigger", true, "center", new Vector3(0f, 0.5f, 0f), "size", new Vector3(0.6f, 1f, 0.6f));
        Prize prize = Add<Prize>(prizeObject, "m_anim", Animated(prizeObject));

        GameObject tapeObject = Node("TapeMeasure", world);
        // The tape starts inactive, and the same object also carries the TapeMeasure component
        // given to Gameplay below.
        tapeObject.SetActive(false);
        MeshRenderer tapeRenderer = Add<MeshRenderer>(tapeObject);
        tapeRenderer.sharedMaterials = new[] { new Material("Tape") };
        Add<BoxCollider>(tapeObject, "center", new Vector3(0.5f, 0f, 0f));

        // The Animals container passed here is the node Print lists followers from.
        Add<TrailController>(Node("Trail", world), "m_player", pawn, "m_animalControllerPrefab", follow,
            "m_animalContainer", Node("Animals", world).transform);

        GameObject flavour = Prefab("ScoringFlavour");
        GameObject multiplier = Prefab("MultiplierText");
        GameObject notification = Prefab("AnimalNotification");
        GameObject rescue = Prefab("RescueAnimal");
        // The start platform is a scene node, while other platforms come from a separate prefab;
        // both get the same prize and cage prefabs.
        Add<Gameplay>(Node("Gameplay", world), "m_player", pawn,
            "m_startPlatform", BuildPlatform(Node("StartPlatform", world), true, prize, cage),
            "m_platformPrefab", BuildPlatform(Prefab("Platform"), false, prize, cage),
            "m_tapeMeasure", Add<TapeMeasure>(tapeObject, "m_render", tapeRenderer),
            "m_scoringFlavourPrefab", Add<ScoringFlavour>(flavour, "m_text", Label("Grade", flavour.transform),
                "m_score", Label("Points", flavour.transform), "m_combo", Label("Combo", flavour.transform), "m_anim", Animated(flavour)),
            "m_multiplierTextPrefab", Add<MultiplierText>(multiplier, "m_text", Label("Multiplier", multiplier.transform), "m_lifeSpan", 1f),
            "m_animalNotificationPrefab", Add<AnimalNotificationWidget>(notification, "m_anim", Animated(notification),
                "m_numberText", Label("PlatformsToAnimal", notification.transform), "m_image", Picture("CagedAnimal", notification.transform)),
            "m_rescueAnimalPrefab", Add<RescueAnimalWidget>(rescue, "m_text", Label("Rescued", rescue.transform), "m_anim", Animated(rescue)));
    }

    private static XPRewardScreen BuildScreens()
    {
        GameObject gameplay = Prefab("GameplayScreen");
        Add<UI.Screen>(gameplay);
        Add<InputTouchArea>(Node("TouchArea", gameplay.transform));
        // Each screen is registered under "Prefabs/Screens/" plus its ScreenID, the path it is
        // looked up by.
        Engine.Register("Prefabs/Screens/" + ScreenID.GAMEPLAY_SCREEN, gameplay);

        GameObject cell = Prefab("Cell");
        // Each cell carries a Button, so a clone can be clicked as "Cell#n", since Click strips
        // "(Clone)" from names.
        Add<Button>(cell);
        Add<PlankInventoryItemCell>(cell, "m_image", Picture("Unlocked", cell.transform), "m_lockedImage", Picture("Locked", cell.transform),
            "m_freeCellSilouhetteImage", Picture("Silhouette", cell.transform),
            "m_freeForRetentionObject", Label("FreeGift", cell.transform, "Free gift soon!").gameObject);
        GameObject shop = Prefab("ShopScreen");
        Add<MonoCategoryCustomiseScreen>(shop, "m_cellPrefab", cell.GetComponent<PlankInventoryItemCell>(),
            "m_cellContainer", Node("Cells", shop.transform).transform, "m_anim", Animated(shop));
        Tap("CloseButton", shop.transform);
        Engine.Register("Prefabs/Screens/" + ScreenID.SHOP_SCREEN, shop);

        GameObject result = Prefab("ResultScreen");
        Add<ResultScreen>(result, "m_scoreText", Label("Score", result.transform),
            "m_continueButton", Add<Button>(Label("ContinueButton", result.transform, "Continue? Watch a video").gameObject).gameObject);
        Tap("HomeButton", result.transform);
        Engine.Register("Prefabs/Screens/" + ScreenID.RESULT_SCREEN, result);

        GameObject reward = Prefab("XPRewardScreen");
        XPRewardScreen rewardScreen = Add<XPRewardScreen>(reward,
            "m_boxes", new[] { Label("PinkBox", reward.transform, "Pink box").gameObject, Label("YellowBox", reward.transform, "Yellow box").gameObject },
            "m_itemImage", Picture("Item", reward.transform), "m_itemName", Label("ItemName", reward.transform));
        Tap("CloseButton", reward.transform);
        Engine.Register("Prefabs/Screens/" + ScreenID.XP_REWARD_SCREEN, reward);
        return rewardScreen;
    }

    private static void BuildStartScreen(XPRewardScreen reward)
    {
        GameObject start = Prefab("StartScreen");
        Transform screen = start.transform;

        GameObject settings = Node("Settings", screen);
        // Settings start inactive, so its buttons are not activeInHierarchy and Click cannot find
        // them until something activates the widget.
        settings.SetActive(false);
        // The haptic toggle lives inside HapticRow, and that row is also handed over as the toggle
        // group.
        GameObject hapticRow = Node("HapticRow", settings.transform);
        Add<SettingsWidget>(settings, "m_soundToggle", Animated(Tap("SoundToggle", settings.transform)),
            "m_hapticToggle", Animated(Tap("HapticToggle", hapticRow.transform)), "m_hapticToggleGroup", hapticRow,
            "m_restorePurchases", Tap("RestorePurchases", settings.transform), "m_anim", Animated(settings));
        // These nodes carry only a Button, so a click on them reaches a handler on a parent such
        // as the SettingsWidget, because Click walks upward.
        foreach (string button in new[] { "MailButton", "TwitterButton", "FacebookButton", "CloseButton" })
        {
            Tap(button, settings.transform);
        }

        // The two XP labels are created under the screen itself, as siblings of the XPBar node
        // rather than its children.
        PlankXpBar xpBar = Add<PlankXpBar>(Node("XPBar", screen), "m_XPText", Label("XP", screen), "m_xpBarText", Label("NextLevelXP", screen));
        GameObject counter = Node("CagedAnimals", screen);
        Add<CagedAnimalCounter>(counter, "m_text", Label("CagedAnimalCount", counter.transform), "m_container", counter);
        Add<NoAdsButton>(Tap("NoAdsButton", screen));
        GameObject bonus = Node("BonusPrize", screen);
        Add<BonusPrize>(bonus, "m_rewardScreen", reward,
            "m_videoIcon", Node("BonusVideoIcon", bonus.transform),
            "m_activeObject", Add<Button>(Label("BonusGift", bonus.transform, "Bonus gift ready!").gameObject).gameObject);
        GameObject free = Tap("FreePrize", screen);
        Add<FreePrizeButton>(free, "m_anim", Animated(free), "m_timerText", Label("FreePrizeTimer", free.transform),
            "m_xpBar", xpBar, "m_videoIcon", Node("FreePrizeVideoIcon", free.transform));
        Add<XPVideoButton>(Tap("XPVideoButton", screen));

        Add<StartScreen>(start, "m_logo", Picture("Logo", screen), "m_settingsWidget", settings,
            "m_customiseButton", Tap("CustomiseButton", screen).GetComponent<Button>(),
            "m_crossPromotionAmbientContainer", Node("AmbientPromo", screen), "m_crossPromotionAmbientModel", Prefab("AmbientPromoModel"),
            "m_crossPromotionFeaturedContainer", Node("FeaturedPromo", screen), "m_crossPromotionFeaturedModel", Prefab("FeaturedPromoModel"),
            "m_colletionTutorial", Label("CollectionTutorial", screen, "See your character collection!").gameObject);
        // Start and Settings get no component of their own, so their handlers are found further
        // up, for example on the StartScreen root.
        Tap("StartButton", screen);
        Tap("SettingsButton", screen);
        Engine.Register("Prefabs/Screens/" + ScreenID.START_SCREEN, start);
    }

    private static void BuildPopups()
    {
        GameObject noConnection = Prefab("PopUpNoConnection");
        Add<PopupNoConnection>(noConnection);
        Label("Message", noConnection.transform, "No connection. Check your internet and try again.");
        Tap("OkButton", noConnection.transform);
        // Each popup is registered under exactly the path string written here, and a lookup finds
        // it only with that same spelling.
        Engine.Register("Prefabs/PopUps/PopUpNoConnection", noConnection);

        GameObject gdpr = Prefab("PopUpGDPR");
        Add<PopUpGDPR>(gdpr, "m_text", Label("Text", gdpr.transform));
        Tap("AgreeButton", gdpr.transform);
        Tap("RefuseButton", gdpr.transform);
        Engine.Register("Prefabs/Popups/PopUpGDPR", gdpr);

        GameObject retention = Prefab("RetentionItemLockedPopup");
        Add<PopupRetentionItemLocked>(retention, "m_image", Picture("Item", retention.transform), "m_name", Label("ItemName", retention.transform));
        Tap("OkButton", retention.transform);
        Engine.Register("Prefabs/Popups/RetentionItemLockedPopup", retention);
    }
}
