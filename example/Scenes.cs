// The host's part: Unity would load these scenes and prefabs from the project's assets; here they are built in
// code, with what the scripts look up and the serialized values that make the game playable. No game logic.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The bundle is loaded once, when the class is first used. Art looks sprites up in it by name.
    /// Arts numbers names from 1, so Arts("Sweet_", 9) asks for Sweet_1 through Sweet_9.
    /// </summary>
    static readonly AssetBundle art = AssetBundle.LoadFromFile("art");
    static Sprite Art(string name) => art.LoadAsset<Sprite>(name);
    static List<Sprite> Arts(string prefix, int count) => Enumerable.Range(1, count).Select(i => Art(prefix + i)).ToList();
    /// <summary>
    /// Builds a mono clip at 44100 Hz with seconds × 44100 samples, so 30 seconds gives 1,323,000
    /// samples. The cast drops any fraction of a sample.
    /// </summary>
    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    /// <summary>
    /// A null parent leaves the object at the scene root.
    /// </summary>
    static GameObject Go(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent);
        return go;
    }
    /// <summary>
    /// The cast is safe because the RectTransform is added when the object is created. Passing
    /// active false builds the node already hidden, while scripts can still find it by name.
    /// </summary>
    static RectTransform Rect(string name, Transform parent, bool active = true)
    {
        GameObject go = Go(name, parent, typeof(RectTransform));
        go.SetActive(active);
        return (RectTransform)go.transform;
    }
    static T Add<T>(string name, Transform parent, bool active = true) where T : Component => Rect(name, parent, active).gameObject.AddComponent<T>();
    static Image Img(string name, Transform parent, bool active = true) => Add<Image>(name, parent, active);
    /// <summary>
    /// count 8 makes children Digit0 to Digit7. The holder is returned so callers can scale it or
    /// read its parent.
    /// </summary>
    static Transform Digits(string name, Transform parent, int count)
    {
        Transform holder = Rect(name, parent);
        for (int i = 0; i < count; i++) Img("Digit" + i, holder);
        return holder;
    }
    /// <summary>
    /// Each part is reused if the child already exists and created as a UI node if not. Repeated
    /// paths therefore share nodes, and the deepest node is returned.
    /// </summary>
    static Transform Path(Transform root, string path) =>
        path.Split('/').Aggregate(root, (t, part) => t.Find(part) ?? Rect(part, t));
    /// <summary>
    /// A disabled behaviour gets no Update calls until something enables it. The same instance is
    /// returned, so the call can wrap an assignment.
    /// </summary>
    static T Off<T>(T behaviour) where T : Behaviour { behaviour.enabled = false; return behaviour; }
    static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>Registers the prefabs, clips and the three scenes of the build.</summary>
    public static void Register()
    {
        // Prefabs are registered first, so every scene builder below can load them, as CG does
        // with Resources.Load.
        Prefabs();
        Engine.AddScene("Boot", () =>
        {
            Go("DontDestroy", null, typeof(DontDestroy));
            Go("UmengManager", null, typeof(UmengManager));
        });
        Engine.AddScene("Main_GameScene", MainGameScene);
        Engine.AddScene("CG", CG);
    }

    static void Prefabs()
    {
        Engine.AddAsset("JellySound/MainIdleBG", Clip("MainIdleBG", 60));
        // An empty builder still registers the path, so loading it gives an object with no
        // components.
        Engine.Prefab("ScenePrefabs/GameServerDate", go => { });
        Engine.Prefab("Prefabs/Other/SpaceBackGround", go => { });
        // The quit panel is shifted 200 to the side and its bar starts empty. The black fade
        // starts both inactive and fully transparent.
        Engine.Prefab("ScenePrefabs/QuitGame", go =>
        {
            go.AddComponent<RectTransform>();
            var quit = go.AddComponent<QuitGame>();
            quit.IsOpenCheck = true;
            quit.QuitGameNeedTime = 3;
            quit.my_RectTransform = Rect("QuitPanel", go.transform);
            quit.my_RectTransform.anchoredPosition = new Vector2(200, 0);
            quit.QuitGameBar = Img("QuitGameBar", quit.my_RectTransform);
            quit.QuitGameBar.fillAmount = 0;
            quit.QuitGameTransitionBlack = Img("QuitGameTransitionBlack", go.transform, false);
            quit.QuitGameTransitionBlack.color = new Color(0, 0, 0, 0);
        });
        foreach (string effect in new[] { "AccountEnemyShowEfc", "BrokenEfc", "ScoreLineEfc" })
            Engine.Prefab("Prefabs/Effects/" + effect, go => go.AddComponent<EffectsTime>().EfsTime = 1);
        Engine.Prefab("Prefabs/Bullet/Player_Bullet", go =>
        {
            go.tag = Tags.PlayerBullet;
            Box(go, Vector3.one * 0.5f, true);
            go.AddComponent<Player_Bullet_Move>().MoveSpeed = 20;
        });
        Engine.Prefab("Prefabs/Other/Star", go =>
        {
            Box(go, Vector3.one, true);
            go.AddComponent<StarFun>();
        });

        // Setup shared by every enemy: tag, a 1.5 trigger box, one health point, speed 2 and an x
        // range of -5 to 5. The set callback runs last, so it can override any of these.
        void Enemy<T>(string name, Action<T> set = null) where T : F_Enemy_Status => Engine.Prefab("Prefabs/Enemy/" + name, go =>
        {
            go.tag = Tags.Enemy;
            Box(go, Vector3.one * 1.5f, true);
            T enemy = go.AddComponent<T>();
            enemy.status = new RolesStatus { MaxHealth = 1, DefaultMoveSpeed = 2 };
            enemy.LMaxX = -5;
            enemy.RMaxX = 5;
            set?.Invoke(enemy);
        });
        Enemy<Fly_Enemy>("Fly_Enemy");
        Enemy<Bird_Enemy>("Bird_Enemy");
        // The UFO uses the base status class and is told apart only by the name it is given.
        Enemy<F_Enemy_Status>("UFO_Enemy", ufo => ufo.name = EnemyName.UFO);
        Enemy<Soul_Enemy>("Soul_Enemy");

        void Prop<T>(string name, Action<GameObject> build = null) where T : F_Prop_Status => Engine.Prefab("Prefabs/Prop/" + name, go =>
        {
            go.tag = Tags.Prop;
            // Spring_Prop is the only prop with a solid collider. Every other prop gets a trigger.
            Box(go, Vector3.one, name != "Spring_Prop");
            go.AddComponent<T>();
            build?.Invoke(go);
        });
        Prop<Rocket_Prop>("Rocket_Prop");
        Prop<Wing_Prop>("Wing_Prop");
        // The loop bounds are inclusive, so eight inactive children are made, Sweet_2 through
        // Sweet_9.
        Prop<Sweet_Prop>("Sweet_Prop", go => { for (int i = 2; i <= 9; i++) Go("Sweet_" + i, go.transform).SetActive(false); });
        Prop<Spring_Prop>("Spring_Prop", go => Go("Spring", go.transform, typeof(Animator)));
        Prop<ProtectionCover_Prop>("ProtectionCover_Prop");
        Prop<Magnet_Prop>("Magnet_Prop");
        Prop<Lollipop_Prop>("Lollipop_Prop");
        Prop<ExcludeMagnet_Prop>("ExcludeMagnet_Prop");

        // Pedals are solid boxes 2 wide, 0.5 high and 4 deep, with the object's depth scaled to
        // 0.3.
        void Pedal<T>(string name, Action<T> set = null) where T : F_Pedal_Status => Engine.Prefab("Prefabs/Pedal/" + name, go =>
        {
            go.tag = Tags.Pedal;
            go.transform.localScale = new Vector3(1, 1, 0.3f);
            Box(go, new Vector3(2, 0.5f, 4), false);
            T pedal = go.AddComponent<T>();
            set?.Invoke(pedal);
        });
        Pedal<Fixed_Pedal>("Fixed_Pedal");
        Pedal<Broken_Pedal>("Broken_Pedal");
        Pedal<Move_Pedal>("Move_Pedal", move =>
        {
            move.LeftOffset = -5;
            move.RightOffset = 5;
            move.MixMoveSpeed = 1;
            move.MaxMoveSpeed = 2;
        });
        // The stage pedal is six times as wide as a normal pedal, 12 against 2, and carries a
        // Model child with a Renderer.
        Engine.Prefab("Prefabs/Pedal/Stage_Pedal", go =>
        {
            go.tag = Tags.Pedal;
            Box(go, new Vector3(12, 0.5f, 4), false);
            go.AddComponent<Stage_Pedal>();
            Go("Model", go.transform).AddComponent<Renderer>();
        });

        // Builds CG_1 and CG_2 the same way. Each animator starts in state CG and raises CGEnd at
        // 12 in that state.
        for (int i = 1; i <= 2; i++)
            Engine.Prefab("Prefabs/CG/CG_" + i, go =>
            {
                go.AddComponent<CGScript>();
                var animator = go.AddComponent<Animator>();
                animator.defaultState = "CG";
                animator.AddEvent("CG", 12, "CGEnd");
            });
    }

    static void MainGameScene()
    {
        // managers
        GameObject managers = Go("GameManager", null);
        var sound = managers.AddComponent<SoundManager>();
        // One Sound per SoundName value. Names starting with "background" or ending with "BG" get
        // a 30-second clip and are flagged IsStopTimePauseSound. GamePrelude gets 9 seconds, CG
        // gets 20, and every other name gets 1.
        sound.sound = Enum.GetValues(typeof(SoundName)).Cast<SoundName>().Select(name => new Sound
        {
            name = name,
            AudioMusic = Clip(name.ToString(), name.ToString().StartsWith("background") || name.ToString().EndsWith("BG") ? 30
                : name == SoundName.GamePrelude ? 9 : name == SoundName.CG ? 20 : 1),
            IsStopTimePauseSound = name.ToString().StartsWith("background") || name.ToString().EndsWith("BG")
        }).ToList();
        managers.AddComponent<EventManager>();
        managers.AddComponent<GameObjectPool>();
        managers.AddComponent<ResourcesManager>();
        managers.AddComponent<ReadTxTConfig>();
        managers.AddComponent<TypeManager>();
        // The creators and game-data components are added disabled, so none of them runs its
        // per-frame work when the scene starts.
        Off(managers.AddComponent<EnemyCreateAndRecycle>());
        Off(managers.AddComponent<PropCreateRecycle>());
        PedalCreateAndRecycle pedals = Off(managers.AddComponent<PedalCreateAndRecycle>());
        pedals.InitPedalNumber = 10;
        pedals.PedalIntervalHeight = 4;
        pedals.EveryStageNeedPedalNumber = 30;
        // This x range matches the player's borders and the enemies' -5 to 5 range. Change them
        // together, or pedals could appear where the player cannot reach.
        pedals.PedalCreateLeftX = -5;
        pedals.PedalCreateRightX = 5;
        Off(managers.AddComponent<DeadCreateStar>());
        MinimumPassingScore ranks = Off(managers.AddComponent<MinimumPassingScore>());
        // Registers Rank_1 to Rank_10 while building this list. Each is a 40 by 10 trigger strip,
        // the same footprint as the ground and the death pedal.
        ranks.MinimumPassingScorePrefabs = Enumerable.Range(1, 10).Select(i => Engine.Prefab("Prefabs/Other/Rank_" + i, go =>
        {
            Box(go, new Vector3(40, 1, 10), true);
            go.AddComponent<MinimumPassingScoreRam>();
        })).ToList();
        GameMainData data = Off(managers.AddComponent<GameMainData>());
        data.Rocket_FlySpeed = 30;
        data.Wing_FlySpeed = 15;
        var durations = new Dictionary<PropName, float>
        {
            [PropName.Rocket] = 3, [PropName.Wing] = 5, [PropName.Sweet] = 10, [PropName.ProtectionCover] = 10,
            [PropName.Magnet] = 10, [PropName.Lollipop] = 10, [PropName.ExcludeMagnet] = 10
        };
        // One PropUseTime per entry. Rocket lasts 3, Wing 5, and the rest 10.
        data.propUserTime = durations.Select(p => new PropUseTime { name = p.Key, DefaultDurationTime = p.Value }).ToList();

        // world
        Go("Pool", null).tag = "Pool";
        // The ground box is 1 high and centred at y -0.5, so its top is at y 0, where the player's
        // 1-high controller rests with its centre at y 0.5.
        Box(Go("Ground", null), new Vector3(40, 1, 10), false).transform.position = new Vector3(0, -0.5f, 0);
        GameObject death = Go("DeathPedal", null, typeof(DeathPedalMove));
        Box(death, new Vector3(40, 1, 10), true);
        // The death trigger sits 20 below the ground.
        death.transform.position = new Vector3(0, -20, 0);
        GameObject space = Go("SpaceBackGroundLoop", null);
        // Builds SpaceBackGroundLoop, then SceneBG, then SpaceBackGround before the loop component
        // is attached, so the object already has its children.
        Go("SpaceBackGround", Go("SceneBG", space.transform).transform);
        space.AddComponent<SpaceBackGroundLoop>();
        GameObject camera = Go("Main Camera", null, typeof(Camera));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 30, -20);
        // The camera mover is added disabled, with a 4-unit climb and a 2-unit drop threshold.
        CameraMove cameraMove = Off(camera.AddComponent<CameraMove>());
        cameraMove.NeedUpHeight = 4;
        cameraMove.NeedDownHeight = 2;
        Player();

        // user interface
        GameObject ui = Go("UIManager", null);
        // The manager is disabled, and its modules live on the same object as fields or under the
        // canvas.
        UIManager manager = Off(ui.AddComponent<UIManager>());
        manager._UIMD_Other = ui.AddComponent<UIMD_Other>();
        manager._UIMD_Other.SweetsUI = Arts("Sweet_", 9);
        manager._UIMD_Other.SweetGreysUI = Arts("SweetGrey_", 9);
        manager._UIMD_OrbbecDepthMap = ui.AddComponent<UIMD_OrbbecDepthMap>();
        manager._AIAutoGame = Off(ui.AddComponent<AIAutoGame>());
        manager._AIAutoGame.IdleTime = 30;
        Transform canvas = Rect("Canvas", ui.transform);
        canvas.gameObject.AddComponent<Canvas>();
        Img("transition", canvas).color = new Color(0, 0, 0, 0);
        // Both side panels start hidden. Loading lists them in NeedOpenObj, along with the hand.
        RectTransform right = Rect("RightModule", canvas, false), left = Rect("LeftModule", canvas, false);
        Digits("Score", Path(right, "Height"), 8);
        Digits("StarScore", Path(right, "Star"), 8);
        Add<RawImage>("_DepthMap", Path(right, "DepthMap")).color = new Color(1, 1, 1, 0);
        // Path builds Live and then LiveProp under the left panel. Gray is nested inside the Sweet
        // image.
        Img("Gray", Img("Sweet", Path(left, "Live/LiveProp")).transform);
        Digits("LollipopMultiple", Path(left, "Die"), 2);
        Add<RawImage>("CharacterDistinguishDepthMap", Path(canvas, "CharacterDistinguish")).color = new Color(1, 1, 1, 0);

        UIMD_OrbbecUserLost lost = manager._UIMD_OrbbecUserLost = Add<UIMD_OrbbecUserLost>("UserLost", canvas);
        lost._UIMD_OrbbecDepthMap = manager._UIMD_OrbbecDepthMap;
        Digits("CountDownTime", Img("CountDown", lost.transform).transform, 2);
        Img("_userLostHandsUp", Path(lost.transform, "userLostDepth")).fillAmount = 0;
        Add<RawImage>("_userLostDepth", lost.transform).color = new Color(1, 1, 1, 0);
        // The module is hidden only after its children are built, so they are all created under
        // it.
        lost.gameObject.SetActive(false);

        UIMD_UserDistinguish distinguish = manager._UIMD_UserDistinguish = Add<UIMD_UserDistinguish>("UserDistinguish", canvas);
        Img("BeUser", Path(distinguish.transform, "User")).fillAmount = 0;
        Img("UserIndicate", distinguish.transform);
        // These two objects sit at the scene root, outside the canvas.
        distinguish.BlackIng3D = Go("BlackIng3D", null).AddComponent<Renderer>();
        distinguish.BlackIng3D.material.color = new Color(0, 0, 0, 1);
        distinguish.dynamic3D = Go("Dynamic3D", null);

        UIMD_NewbieGuide guide = manager._UIMD_NewbieGuide = Add<UIMD_NewbieGuide>("NewbieGuide", canvas);
        Img("depth", Img("JumpOut", Rect("JumpOut", guide.transform).transform).transform).fillAmount = 0;
        var guideAnimator = guide.gameObject.AddComponent<Animator>();
        // Four events on the NewbieGuide state at 3, 6, 9 and 12, handled by
        // NewbieGuideAnimationEvent on the same object.
        guideAnimator.AddEvent("NewbieGuide", 3, "PlayAttackSound");
        guideAnimator.AddEvent("NewbieGuide", 6, "SetWingBarValue");
        guideAnimator.AddEvent("NewbieGuide", 9, "PlayWingSound");
        guideAnimator.AddEvent("NewbieGuide", 12, "StopWingSound");
        guide.gameObject.AddComponent<NewbieGuideAnimationEvent>().wingBar = Add<Slider>("WingBar", guide.transform);
        guide.gameObject.SetActive(false);

        UIMD_Loading loading = manager._UIMD_Loading = Add<UIMD_Loading>("Loading", canvas);
        Rect(".2", Path(loading.transform, "Loading"), false);
        // Both calls find the same Loading node, so ".2" and ".3" end up as inactive siblings.
        Rect(".3", Path(loading.transform, "Loading"), false);
        var backgrounds = loading.gameObject.AddComponent<LoadingBGShow>();
        backgrounds.needShowBGList = Arts("LoadingBG_", 3);
        backgrounds.pool = new List<Image> { Img("BG1", loading.transform), Img("BG2", loading.transform) };
        // The countdown images are listed in the order 3, 2, 1.
        loading.imc = new List<Image> { Img("3", loading.transform), Img("2", loading.transform), Img("1", loading.transform) };
        Image hand = Img("Hand", canvas, false);
        hand.gameObject.AddComponent<HandController>();
        loading.NeedOpenObj = new List<GameObject> { right.gameObject, left.gameObject, hand.gameObject };
        loading.gameObject.SetActive(false);

        UIMD_OrbbecScreenDistance distance = manager._UIMD_OrbbecScreenDistance = Add<UIMD_OrbbecScreenDistance>("ScreenDistance", canvas);
        Img("ScreenDistance_Near", distance.transform, false);
        Img("ScreenDistance_Far", distance.transform, false);

        UIMD_CloseAnAccount account = manager._UIMD_CloseAnAccount = Add<UIMD_CloseAnAccount>("CloseAnAccount", canvas);
        // Grade sprites are looked up in the order S, A, B, C.
        account.GradeType = new[] { "S", "A", "B", "C" }.Select(Art).ToList();
        foreach (string part in new[] { "AccountBG", "TypeBestNumber", "KillerEnemyBestNumber", "KillerEnemyBG" })
            Rect(part, account.transform).localScale = Vector3.zero;
        // Path finds the KillerEnemyBG made just above, so each enemy's four-digit counter sits
        // under that zero-scaled node.
        foreach (string enemy in new[] { "FlyEnemy", "BirdEnemy", "UFOEnemy" })
            Digits("KillerNumber", Path(account.transform, "KillerEnemyBG/" + enemy), 4);
        Digits("TotalScore", account.transform, 8).localScale = Vector3.zero;
        Img("Grade", account.transform).transform.localScale = Vector3.zero;
        // Digits returns the holder, so .parent is the Rank node, and scaling it to zero hides the
        // ranking.
        Digits("Ranking", Path(account.transform, "Rank"), 2).parent.localScale = Vector3.zero;

        UIMD_JellySpreak speak = manager._UIMD_JellySpreak = Add<UIMD_JellySpreak>("JellySpreak", canvas);
        speak.gameObject.AddComponent<Image>();
        speak.spreakBox = Arts("Spreak_", 3);
        speak.transform.localScale = Vector3.zero;

        UIMD_Health health = manager._UIMD_Health = Add<UIMD_Health>("Health", canvas);
        // Three life images, matching the player's MaxHealth of 3.
        for (int i = 1; i <= 3; i++) Img("Life" + i, Path(health.transform, "TrueColorHealth"));

        UIMD_WingProgressBar wing = manager._UIMD_WingProgressBar = Add<UIMD_WingProgressBar>("WingProgressBar", canvas);
        Transform bar = Rect("WingBar", wing.transform);
        bar.GetComponent<RectTransform>().anchoredPosition = Vector2.up * 250;
        Img("Wing", bar);
        Digits("WingBarTime", bar, 2);
        Img("WingBarFull", Path(bar, "WingBarBottom")).fillAmount = 0;
        wing.gameObject.SetActive(false);

        UIMD_PropTimeBar propBars = manager._UIMD_PropTimeBar = Add<UIMD_PropTimeBar>("PropTimeBar", canvas);
        // One image per PropName, in the enum's declaration order.
        propBars.Prop_Image = Enum.GetNames(typeof(PropName)).Select(p => Img(p, propBars.transform)).ToList();

        Go("FPS", null, typeof(FPS)).GetComponent<FPS>().text = Add<Text>("FPSText", canvas);
        Go("InputStaticManager", null, typeof(InputStaticManager));
        Go("OrbbecController", null, typeof(OrbbecController));
        // The distance helper starts disabled.
        Off(Go("CheckDistanceHelper", null, typeof(CheckDistanceHelper)).GetComponent<CheckDistanceHelper>());
        Go("OpenSceneScripts", null, typeof(OpenSceneScripts));
    }

    static void Player()
    {
        GameObject player = Go("Player", null);
        player.tag = Tags.Player;
        player.transform.position = new Vector3(0, 0.5f, 0);
        var controller = player.AddComponent<CharacterController>();
        controller.height = 1;
        // The box collider is added but switched off, so only the CharacterController collides.
        Box(player, Vector3.one, false).enabled = false;
        var body = player.AddComponent<Rigidbody>();
        // A kinematic body is not moved by physics forces, so movement comes from the scripts.
        body.isKinematic = true;
        body.drag = 0.5f;
        var spring = player.AddComponent<PhysicsSpring>();
        spring.MoveUpPercentage = 0.9f;
        spring.MoveDownPercentage = 1.1f;
        spring.MixMoveUpSpeed = 1;
        spring.MaxMoveDownSpeed = 10;
        Go("Model", player.transform, typeof(Animator));
        player.AddComponent<AnimationController>();
        Renderer face = Go("Face", player.transform).AddComponent<Renderer>();
        var status = player.AddComponent<Player_Status>();
        status.status = new RolesStatus { MaxHealth = 3, DefaultMoveSpeed = 5 };
        // Three faces, each with a 1×1 texture named after the face.
        status.faces = new[] { "Loser", "Idle", "Happy" }.Select(f => new Face { FaceName = f, face = new Texture2D(1, 1) { name = f } }).ToList();
        status.NeedSetFaceObj = face.gameObject;
        // The movement, control, attack and prop-clothing scripts all start disabled.
        PlayerSystem system = Off(player.AddComponent<PlayerSystem>());
        system.MoveSpeed = 5;
        system.DefaultMoveDownAndUpSpeed = 20;
        system.UpPer = 0.95f;
        system.DownPer = 1.05f;
        system.MixMoveUpSpeed = 2;
        Player_Controller move = Off(player.AddComponent<Player_Controller>());
        move.BorderLeftX = -5;
        // This x range matches the range used to create pedals.
        move.BorderRightX = 5;
        Off(player.AddComponent<Player_Attack>());
        Off(player.AddComponent<Player_PropCloth>());
        // Each prop outfit starts hidden twice over: scaled to zero and inactive.
        foreach (string cloth in new[] { "ProtectionCover", "Wing", "Rocket", "WingEffect", "RocketEffect" })
        {
            GameObject part = Go(cloth, player.transform);
            part.transform.localScale = Vector3.zero;
            part.SetActive(false);
        }
        // Find("Rocket") relies on the loop above having created that child already. Without it,
        // Find returns null and the rocket model would land at the scene root.
        Transform rocket = Go("rocket_Gro_Fbx", player.transform.Find("Rocket")).transform;
        Go("rocketLeft", rocket).transform.localScale = Vector3.zero;
        Go("rocketRight", rocket).transform.localScale = Vector3.zero;
    }

    static void CG()
    {
        GameObject cg = Go("PlayCG", null);
        var play = cg.AddComponent<PlayCG>();
        // Loads the two CG prefabs that Prefabs registered.
        play.Scene = new List<GameObject> { Resources.Load<GameObject>("Prefabs/CG/CG_1"), Resources.Load<GameObject>("Prefabs/CG/CG_2") };
        play.black = Img("Black", Rect("Canvas", cg.transform));
        // The black overlay starts fully opaque.
        play.black.color = new Color(0, 0, 0, 1);
        Go("CreateCGBGScripts", null, typeof(CreateCGBGScripts));
    }
}
