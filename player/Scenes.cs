/*
 * Fills SceneManager's table with one builder per scene name; each builder, when run, creates that
 * scene's GameObjects with Make, adds components, sets their fields and links buttons and
 * UnityEvents to their handlers, so all of a scene's wiring is done in code. Objects built under a
 * holder made by Hidden are not active in the hierarchy, so Engine.Live skips them and they get no
 * Update or contact messages; only copies made from them take part in play. Piece, Layout, Module,
 * Obstacles and Prop build the road tiles, city layout and obstacle props that FraScene, MapScene
 * and CityScene hand to their components. Button object names are also the names that Program's
 * "click" lines look up with GameObject.Find.
 */
using System.Collections.Generic;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// The game's scenes, built in code and wired as the inspector would. Art is left out: plain
/// GameObjects stand in its place. A prefab is an active object under the inactive "Prefabs" holder.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layer index given to the Dashboard object in FraScene, which also passes the matching
    /// one-bit mask to armDirection.
    /// </summary>
    public const int DashboardLayer = 8;

    /// <summary>
    /// The keys are the names SceneManager.Load takes: Program starts with "MainMenu" unless given
    /// an argument, and the scene-name fields set below (LoadingLevelName, sceneToLoad, MenuScene,
    /// CreditsScene) name scenes by these same keys.
    /// </summary>
    public static void Register()
    {
        SceneManager.scenes["MainMenu"] = MainMenu;
        SceneManager.scenes["IntroScene"] = IntroScene;
        SceneManager.scenes["LoadingScene"] = LoadingScene;
        SceneManager.scenes["FraScene"] = FraScene;
        SceneManager.scenes["Credits"] = Credits;
        SceneManager.scenes["MapScene"] = MapScene;
        SceneManager.scenes["CityScene"] = CityScene;
    }

    static void MainMenu()
    {
        var menu = Make("MainMenu");
        var timeline = menu.AddComponent<MainMenuTimelineManager>();
        timeline.MainMenuPlayableDirector = menu.AddComponent<PlayableDirector>();
        var sounds = menu.AddComponent<MenuSoundsManager>();
        sounds.PlaySoundEvent = "event:/Menu/Play";
        sounds.QuitSoundEvent = "event:/Menu/Quit";
        sounds.MenuMusicSoundEvent = "event:/Music/Menu";
        menu.AddComponent<FrameRateBlock>();
        // Play gets two listeners, LoadGame and PlayGameSound, so one click reaches both; Continue
        // gets only ContinueAnimation and no sound.
        Button("Play", menu, timeline.LoadGame, sounds.PlayGameSound);
        Button("Quit", menu, timeline.ExitGame, sounds.QuitGameSound);
        Button("Continue", menu, timeline.ContinueAnimation);
    }

    static void IntroScene()
    {
        var intro = Make("Intro");
        var video = intro.AddComponent<VideoPlayer>();
        video.length = 12;
        // Two routes lead to LoadingScene: LoadAtVideoEnd, watching this VideoPlayer, and the Skip
        // button below, which a "click Skip" input line triggers through Program.
        var end = intro.AddComponent<LoadAtVideoEnd>();
        end.targetVideoPlayer = video;
        end.LoadingLevelName = "LoadingScene";
        var skip = Make("Skip", intro);
        var load = skip.AddComponent<LoadScene>();
        load.sceneToLoad = "LoadingScene";
        skip.AddComponent<Button>().onClick.AddListener(load.loadSelectedScene);
    }

    static void LoadingScene()
    {
        var loading = Make("Loading");
        loading.AddComponent<LoadMainSceneBehaviour>().LoadingBar = Make("LoadingBar", loading).AddComponent<Image>();
    }

    static void Credits()
    {
        var credits = Make("Credits").AddComponent<CreditsManager>();
        credits.MenuScene = "MainMenu";
        credits.EndSong = "event:/Music/Credits";
    }

    static void FraScene()
    {
        // Holder for this scene's prefabs; the mignotta, barbone, GPS end marker and obstacle
        // props below are built under it, so they stay inert in place.
        var prefabs = Hidden("Prefabs", null);

        // The car, with the driver's dashboard and arms.
        var car = Make("Car", null, 0, 0, -20);
        // Tagged "Player" because CityBlock.OnTriggerEnter checks that tag before setting
        // GameManager.singleton.atHome.
        car.tag = "Player";
        // Solid 2 × 1.5 × 4 box on the car's origin; in the physics stub it spans x −1..1, y
        // −0.75..0.75 and z −22..−18 while the car sits at z −20.
        car.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
        var controls = car.AddComponent<CarControlSystem>();
        controls.ActivateInputDelay = true;
        // These three events must exist before the AddListener calls further down; left null,
        // those calls would throw a NullReferenceException.
        controls.ChangeRadioEvent = new UnityEvent();
        controls.OpenTablet = new UnityEvent();
        controls.CloseTablet = new UnityEvent();
        var radio = car.AddComponent<RadioSelector>();
        radio.FmodEventToPlay = "event:/Radio";
        var speedMeter = car.AddComponent<SpeedMeterMovement>();
        speedMeter.MaxSpeed = 2;
        speedMeter.TargetAnimator = Make("SpeedNeedle", car).AddComponent<Animator>();
        car.AddComponent<FrameRateBlock>();

        // Child of the car, so its local (0, 1.2, 0) follows the car: world (0, 1.2, −20) at build
        // time. Both arms hang under this camera, not under the car.
        var camera = Make("MainCamera", car, 0, 1.2f, 0);
        var pointing = camera.AddComponent<armDirection>();
        pointing.playerCamera = camera.AddComponent<Camera>();
        // A mask with only bit 8 set, 1 << 8 = 256. In Physics.Raycast a collider counts only when
        // mask & (1 << its layer) is nonzero: layer 8 gives 256, layer 0 gives 0.
        pointing.cruscottoLayer = 1 << DashboardLayer;
        // Trigger panel at local (0, 0.9, 1), world (0, 0.9, −19); isTrigger makes the contact
        // stub send OnTriggerEnter for it rather than OnCollisionEnter.
        var dashboard = Make("Dashboard", car, 0, 0.9f, 1);
        dashboard.layer = DashboardLayer;
        var panel = dashboard.AddComponent<BoxCollider>();
        panel.isTrigger = true;
        panel.size = new Vector3(1.6f, 0.3f, 0.4f);
        var rightArm = Make("RightArm", camera, 0.3f, -0.3f, 0.2f);
        pointing.rightArmCCDIK = rightArm.AddComponent<CCDIK>();
        var arm = rightArm.AddComponent<rightArmIK>();
        arm.animator = rightArm.AddComponent<Animator>();
        var rootJoint = Make("Root_Jnt", rightArm);
        pointing.fingerTarget = Make("FingerTarget", rootJoint).transform;
        var correction = Make("Arm_Jnt", rootJoint).AddComponent<armRigCorrection>();
        correction.armJnt_75 = Make("Arm_Jnt_75", correction.gameObject).transform;
        correction.armJnt_50 = Make("Arm_Jnt_50", correction.gameObject).transform;
        correction.armJnt_25 = Make("Arm_Jnt_25", correction.gameObject).transform;
        var leftArm = Make("LeftArm", camera, -0.3f, -0.3f, 0.2f);
        // Each left-arm script sits on one child and is given a sibling joint's transform, not its
        // own.
        Make("L_Hand", leftArm).AddComponent<L_handRot>().leftHandRot = Make("L_Hand_Jnt", leftArm).transform;
        Make("L_Shoulder", leftArm).AddComponent<L_shoulderPosition>().shoulderPos = Make("L_Shoulder_Jnt", leftArm).transform;
        var wheel = Make("SteeringWheel", car, -0.4f, 0.9f, 0.8f).AddComponent<steeringWheel>();
        // The wheel gets the same CarControlSystem instance whose UnityEvents are wired below.
        wheel.carControl = controls;
        var gauges = Make("Gauges", car, 0.3f, 0.9f, 1).AddComponent<ConsoleGaugesMovement>();
        gauges.TargetAnimator = gauges.gameObject.AddComponent<Animator>();
        gauges.AnimationPoint = 0.5f;
        var windshield = Make("Windshield", car, 0, 1, 1.6f);
        var glass = windshield.AddComponent<BoxCollider>();
        glass.isTrigger = true;
        glass.size = new Vector3(1.8f, 0.6f, 0.4f);
        windshield.AddComponent<AntiBidone>().tergiAnim = Make("Wipers", windshield).AddComponent<Animator>();
        var boys = Make("Boys", car, 0, 1.5f, 1).AddComponent<BoysBlink>();
        boys.TargetToBlink = Make("BoysLight", boys.gameObject);

        // One radio change reaches both the RadioSelector and the right arm, since both listen on
        // ChangeRadioEvent; the tablet events reach only the arm.
        controls.ChangeRadioEvent.AddListener(radio.SwitchRadio);
        controls.ChangeRadioEvent.AddListener(arm.ChangeChannelRadio);
        controls.OpenTablet.AddListener(arm.OpenTablet);
        controls.CloseTablet.AddListener(arm.CloseTablet);

        // Placed above the car's start, (0, 50, −20), and pitched 80° down; it is a root object,
        // not parented to the car, and gets the car only as GPSCam's target.
        var gps = Make("GPSCam", null, 0, 50, -20);
        gps.transform.eulerAngles = new Vector3(80, 0, 0);
        gps.AddComponent<GPSCam>().target = car.transform;
        Make("Minimap", null, 0, 100, -20).AddComponent<FollowCar>();

        // The UI.
        var canvas = Make("Canvas");
        var meter = Make("SbratMeter", canvas).AddComponent<SbratMeterInGameManager>();
        meter.SbratLevel = Make("SbratLevel", meter.gameObject).AddComponent<Image>();
        meter.FinalSbrat = Make("FinalSbrat", meter.gameObject).AddComponent<Image>();

        // GameManager, CityRandomizer and LoseAndWinManager share this one object, so GetComponent
        // on it finds any of the three.
        var manager = Make("GameManager");
        var game = manager.AddComponent<GameManager>();
        game.player = car;
        game.inputs = controls;
        game.postProcessMat = new Material { name = "PostProcess" };
        game.timer = Make("Timer", canvas).AddComponent<Text>();
        // Built inactive, so these panels and their children get no messages until something calls
        // SetActive(true) on them.
        game.sbratto = Hidden("Sbratto", canvas);
        game.win = Hidden("WinPanel", canvas);
        game.lose = Hidden("LosePanel", canvas);
        game.SbrattoSound = "event:/Driver/Sbratto";
        // The name PlayAgain is what a "click PlayAgain" input line finds.
        Button("PlayAgain", canvas, game.PlayAgain);

        // The city, its roadside characters and its obstacles.
        var city = manager.AddComponent<CityRandomizer>();
        // Layout() builds at the scene root, not under Prefabs, so this layout and its CityBlock
        // triggers are active from the first frame.
        city.layoutPrefab = Layout();
        city.obstacles = Obstacles(prefabs);
        city.prefabGPSEndMarker = Make("GPSEndMarker", prefabs);
        city.prefabMignotta = Make("Mignotta", prefabs);
        // The sphere trigger of radius 8 added next sets the reach: in the contact stub a box
        // overlaps it once the box's closest point is under 8 units from the sphere's centre.
        city.prefabMignotta.AddComponent<Bitch>().attractionAmount = 0.05f;
        city.prefabMignotta.AddComponent<BitchWhistle>().BitchWhistleEvent = "event:/NPC/Whistle";
        var reach = city.prefabMignotta.AddComponent<SphereCollider>();
        reach.isTrigger = true;
        reach.radius = 8;
        city.prefabBarbone = Make("Barbone", prefabs);
        city.prefabBarbone.AddComponent<HomelessScream>().HomelessScreamingEvent = "event:/NPC/Scream";
        for (int i = 0; i < 6; i++)
        {
            // Six points alternate sides every 25 units from z = 10: (7, 0, 10), (−7, 0, 35), (7,
            // 0, 60), …, (−7, 0, 135), each tagged NPCSpawnPoint.
            var point = Make("NPCSpawnPoint", null, i % 2 == 0 ? 7 : -7, 0, 10 + 25 * i);
            point.tag = "NPCSpawnPoint";
            point.AddComponent<GizmoSpawnPoint>();
        }

        var ends = manager.AddComponent<LoseAndWinManager>();
        ends.CreditsScene = "Credits";
        ends.Car = car;
        ends.MainCamera = camera.transform;
        ends.FmodWinEvent = "event:/Match/Win";
        ends.FmodLoseEvent = "event:/Match/Lose";
    }

    static void MapScene()
    {
        var prefabs = Hidden("Prefabs", null);
        var map = Make("Map").AddComponent<ProceduralMapBehavior>();
        map.blocks = 12;
        map.blocksList = new List<GameObject>();
        // Each Piece call lists the angles of its open ends: Start opens all four ways, Straight
        // one (0), Curve one (90), Trivium two (−90 and 90), and Impasse none, so it gets no
        // slots.
        map.zero = Piece("Start", prefabs, 0, 90, 180, 270);
        map.straightRoad = Piece("Straight", prefabs, 0);
        map.CurvedRoad = Piece("Curve", prefabs, 90);
        map.Trivium = Piece("Trivium", prefabs, -90, 90);
        map.impasse = Piece("Impasse", prefabs);
    }

    static void CityScene()
    {
        var prefabs = Hidden("Prefabs", null);
        var city = Make("City");
        var builder = city.AddComponent<CityBuilder>();
        builder.cross = Make("Cross", prefabs);
        builder.width = 4;
        builder.height = 3;
        builder.spacing = 20;
        var obstacles = city.AddComponent<CityObstacleRandomizer>();
        // This scene builds its own Layout and its own obstacle prefabs under its own hidden
        // holder, as FraScene does.
        obstacles.layoutPrefab = Layout();
        obstacles.blockSize = 20;
        obstacles.obstacles = Obstacles(prefabs);
    }

    // A road piece: a tile with a BusyModule slot on the next tile past each open end.
    static GameObject Piece(string name, GameObject prefabs, params float[] exits)
    {
        var piece = Make(name, prefabs);
        // 9.8 wide, not 10, so two tiles with centres 10 apart leave a 0.2 gap, and the contact
        // stub sees no overlap between them.
        piece.AddComponent<BoxCollider>().size = new Vector3(9.8f, 1, 9.8f);
        foreach (float angle in exits)
        {
            var slot = Make("Slot", piece);
            slot.transform.localRotation = Quaternion.Euler(0, angle, 0);
            // The offset is the slot's rotation applied to (0, 0, 10), one tile ahead, so the
            // rotation must be set first: 0 gives (0, 0, 10), 90 gives (10, 0, 0), 180 gives (0,
            // 0, −10), −90 gives (−10, 0, 0).
            slot.transform.localPosition = slot.transform.localRotation * new Vector3(0, 0, 10);
            var area = slot.AddComponent<SphereCollider>();
            area.isTrigger = true;
            // Radius 1 at a neighbouring tile's centre: a tile centred there overlaps it (distance
            // 0 < 1), while its own tile, whose edge is 5.1 away, does not.
            area.radius = 1;
            slot.AddComponent<BusyModule>();
        }
        return piece;
    }

    // The city layout: child 1 holds the ground and the road modules along the street.
    static GameObject Layout()
    {
        var layout = Make("CityLayout");
        // Made first so that Roads, made next, is child index 1; swapping these two calls moves
        // Roads to index 0.
        Make("Buildings", layout);
        var roads = Make("Roads", layout);
        // Ground box at (0, −0.5, 100), 400 × 1 × 400: its top face is y = 0 and it spans z
        // −100..300, under all the modules.
        Make("Plane", roads, 0, -0.5f, 100).AddComponent<BoxCollider>().size = new Vector3(400, 1, 400);
        // Eight straight modules at z = 0, 20, …, 140; the north end at 160 continues that line,
        // and the east and west ends sit beside it at (20, 60) and (−20, 120).
        for (int i = 0; i < 8; i++)
            Module("Road_Straight", roads, 0, 20 * i);
        Module("Road_End_North", roads, 0, 160);
        Module("Road_End_East", roads, 20, 60);
        Module("Road_End_West", roads, -20, 120);
        return layout;
    }

    static void Module(string name, GameObject roads, float x, float z)
    {
        var module = Make(name, roads, x, 0, z);
        // A 20 × 2 × 20 trigger, matching the 20-unit spacing, so neighbours share a face; the
        // stub's strict < test counts a shared face as no overlap.
        module.AddComponent<CityBlock>();
        var area = module.AddComponent<BoxCollider>();
        area.isTrigger = true;
        area.size = new Vector3(20, 2, 20);
    }

    static GameObject[] Obstacles(GameObject prefabs)
    {
        // Seven props, returned in the order they are made here; each gets its own HitSound script
        // and FMOD event path, set through that script's own field name.
        var dumpster = Prop("Dumpster", prefabs).AddComponent<HitSoundDumpster>();
        dumpster.FmodHitEvent = "event:/Hit/Dumpster";
        var letterBox = Prop("LetterBox", prefabs).AddComponent<HitSoundLetterBox>();
        letterBox.FmodHitEvent = "event:/Hit/LetterBox";
        var lightPole = Prop("LightPole", prefabs).AddComponent<HitSoundLightPole>();
        lightPole.FmodHitEvent = "event:/Hit/LightPole";
        var roadBlock = Prop("RoadBlock", prefabs).AddComponent<HitSoundRoadBlocks>();
        roadBlock.FmodRoadBlockHittenByCar = "event:/Hit/RoadBlock";
        var roadCone = Prop("RoadCone", prefabs).AddComponent<HitSoundRoadCone>();
        roadCone.FmodRoadConeHittenByCar = "event:/Hit/RoadCone";
        var barrier = Prop("Barrier", prefabs).AddComponent<HitSoundSystem>();
        barrier.FmodHitEvent = "event:/Hit/Barrier";
        var trashBin = Prop("TrashBin", prefabs).AddComponent<HitSoundTrashBin>();
        // Only the trash bin is tagged, "Bidone", and only it gets two events: one for hitting the
        // car, one for hitting the ground.
        trashBin.gameObject.tag = "Bidone";
        trashBin.FmodTrashCanHitsCar = "event:/Hit/TrashBin";
        trashBin.FmodTrashCanHitsGround = "event:/Hit/TrashBinGround";
        return new[] { dumpster.gameObject, letterBox.gameObject, lightPole.gameObject, roadBlock.gameObject, roadCone.gameObject, barrier.gameObject, trashBin.gameObject };
    }

    static GameObject Prop(string name, GameObject prefabs)
    {
        var prop = Make(name, prefabs);
        // Every prop is a solid 1 × 2 × 1 box centred on its origin, so in the stub it reaches 1
        // unit below and above that point.
        prop.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        return prop;
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var made = new GameObject(name);
        // Parenting comes before the position is set, with worldPositionStays false, so x, y and z
        // are local to the parent: Make("MainCamera", car, 0, 1.2f, 0) sits 1.2 above the car.
        // With no parent they are world coordinates.
        if (parent != null)
            made.transform.SetParent(parent.transform, false);
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    static GameObject Hidden(string name, GameObject parent)
    {
        var hidden = Make(name, parent);
        // Only this object is switched off; each child keeps its own active flag true and is
        // inactive in the hierarchy only through it, so a copy given an active parent wakes.
        hidden.SetActive(false);
        return hidden;
    }

    static void Button(string name, GameObject parent, params UnityAction[] calls)
    {
        var button = Make(name, parent).AddComponent<Button>();
        // One listener per call, added in the given order; with no calls the button does nothing
        // on click.
        foreach (var call in calls)
            button.onClick.AddListener(call);
    }
}
