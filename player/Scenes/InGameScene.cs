// The InGame scene as its asset holds it: the stadium, the kickers with their balls and cameras, the HUD, results,
// pause and help, tutorials and the UI root for dialogs. The stage itself comes from its prefab (InGameManager.Awake).
using UnityEngine;
using static SceneKit;

public static partial class InGameScene
{
    public static void Build()
    {
        // The InGameManager sits on its own root object, separate from the stadium and the UI
        // root.
        InGameManager m = Add<InGameManager>("InGameManager");
        GameObject stadium = Obj("Stadium");
        m.home_flags = new[] { Add<SkinnedMeshRenderer>("HomeFlag", stadium) };
        m.away_flags = new[] { Add<SkinnedMeshRenderer>("AwayFlag", stadium) };
        MeshRenderer banner = Add<MeshRenderer>("Banner", stadium);
        // The banner gets two named materials, and its controller is added to the same object.
        banner.sharedMaterials = new[] { new Material { name = "ADS_01" }, new Material { name = "ADS_02" } };
        m.stadiumBannerController = banner.gameObject.AddComponent<StadiumBannerController>();
        // The ground is 60 by 60 and one unit thick, centred at y = -0.5, so its top face is at y
        // = 0 and it spans z from 0 to 60. It is on the OutBallCollider layer.
        Box("Ground", stadium, new Vector3(0, -0.5f, 30), new Vector3(60, 1, 60), "OutBallCollider");
        // The posts are 2.44 tall and centred at 1.22, so they stand on the ground. Their inner
        // faces are at ±(3.72 - 0.06) = ±3.66, which leaves a 7.32-wide mouth.
        Box("Goal/LeftPost", stadium, new Vector3(-3.72f, 1.22f, 43.9f), new Vector3(0.12f, 2.44f, 0.12f));
        Box("Goal/RightPost", stadium, new Vector3(3.72f, 1.22f, 43.9f), new Vector3(0.12f, 2.44f, 0.12f));
        // The crossbar is 7.56 wide, which is 2 × 3.72 + 0.12, so it reaches the outer faces of
        // both posts.
        Box("Goal/Crossbar", stadium, new Vector3(0, 2.5f, 43.9f), new Vector3(7.56f, 0.12f, 0.12f));
        // The net sits behind the goal line at z = 45.6, on the BallEndPosition layer, and is
        // wider than the goal mouth.
        Box("Goal/Net", stadium, new Vector3(0, 1.3f, 45.6f), new Vector3(9, 2.6f, 0.2f), "BallEndPosition");

        m.playerController = Kicker("Player", true, Obj("GoalPosition", stadium).transform);
        // The camera is a child of the player object, so its local offset keeps it 1.6 up and 3.5
        // behind the kicker, tilted down 2 degrees.
        GameObject cam = Obj("MainCamera", m.playerController.gameObject);
        // Unity's Camera.main finds its camera by this tag.
        cam.tag = "MainCamera";
        cam.transform.localPosition = new Vector3(0, 1.6f, -3.5f);
        cam.transform.localRotation = Quaternion.Euler(2, 0, 0);
        m.mainCamera = cam.AddComponent<Camera>();
        CameraController follow = cam.AddComponent<CameraController>();
        follow.damping = 3f;
        follow.rotationDamping = 3f;
        follow.height = 1.5f;
        follow.distance = 4f;
        follow.shakeAmount = 0.05f;

        GameObject ui = Obj("UI Root (3D)");
        // Layer 5 is Unity's built-in UI layer. Objects that Obj creates under ui copy this layer
        // when they are made.
        ui.layer = 5;
        m.uiRoot = ui.AddComponent<UIRoot>();
        m.uiCamera = Add<Camera>("Camera", ui);
        m.uiCamera.orthographic = true;
        m.uiCamera.orthographicSize = 1;
        m.loadingUI = Obj("Loading", ui);
        Label("Loading/Label", ui, "Loading...");

        Hud(m, ui);
        m.singleResultController = Results(m, ui);
        Pause(m, ui);
        Tutorials(m, ui);
        // The charge popup is created inactive and filled by the lobby's builder, so both scenes
        // get the same layout.
        m.chargePopupController = LobbyScene.BuildChargeShop(Obj("ChargePopup", ui, false));
        // This must run last: BuildVersus reads m.playerController,
        // m.topInfoController.multiGameInfoGroup and m.singleResultController, which are all set
        // above.
        BuildVersus(m, ui, stadium);
    }

    /// <summary>A kicker: the player object with its swipe input, its model, the animated kicker and its ball.</summary>
    public static PlayerController Kicker(string name, bool isMain, Transform goal)
    {
        GameObject go = Obj(name);
        PlayerController p = go.AddComponent<PlayerController>();
        p.isMainPlayer = isMain;
        p.goalPosition = goal;
        // The goal is placed in world space on every call, at z = 43.87, just in front of the
        // posts at z = 43.9.
        goal.position = new Vector3(0, 0, 43.87f);
        p.kickController = go.AddComponent<SwipeKickTrailController>();
        // The swipe trail's line renderer starts inactive.
        p.kickController.lineRenderer = Add<LineRenderer>("SwipeTrail", go, false);
        p.shotReadyBallPosition = Obj("ShotReadyBallPosition", go).transform;
        // The ball-ready point is half a unit in front of the kicker.
        p.shotReadyBallPosition.localPosition = new Vector3(0, 0, 0.5f);

        p.kickerObject = Obj("Kicker", go);
        Animator animator = p.kickerObject.AddComponent<Animator>();
        animator.defaultState = "Idle";
        // Idle loops with no length set. The three run clips loop every 0.7 seconds.
        animator.clips.Add(new AnimatorClip { name = "Idle", loop = true });
        foreach (string run in new[] { "RunForward", "RunLeft", "RunRight" })
            animator.clips.Add(new AnimatorClip { name = run, length = 0.7f, loop = true });
        // Both kick clips fire KickBall; PowerKick fires it earlier, at 0.35 seconds instead of
        // 0.4.
        animator.clips.Add(Kick("NormalKick", 0.4f));
        animator.clips.Add(Kick("PowerKick", 0.35f));
        // This controller sits on the same object as the Animator whose kick clips carry the
        // KickBall events, and it links back to p.
        p.kickerObject.AddComponent<AnimationUserController>().playerController = p;

        // The body is made at Kicker/Model, so the model is a child of the animated Kicker object.
        PlayerPartsController parts = PartsModel(go, "Kicker/Model");
        p.playerPartController = parts;

        GameObject ball = Obj("Ball", go);
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<SphereCollider>().radius = 0.11f;
        p.playerBall = ball.AddComponent<BallController>();
        p.playerBall.playerController = p;
        p.playerBall.ballObject = Obj("Model", ball);
        // A single Model object serves as both the ball's visible model and the parts controller's
        // ball, and it is the one that gets the MeshRenderer.
        parts.ballObject = p.playerBall.ballObject;
        parts.ballObject.AddComponent<MeshRenderer>();
        p.playerBall.ballTrailObject = Obj("Trail", ball);
        p.playerBall.ballHitObject = Obj("HitEffect", ball);
        p.playerBall.disableTailPower = 5f;
        return p;
    }

    // A placeholder kick clip: the foot meets the ball at contactTime, then the kicker goes back to idle.
    static AnimatorClip Kick(string name, float contactTime)
    {
        var clip = new AnimatorClip { name = name, length = 1f, next = "Idle" };
        // Only the kick clips carry an event. The clip lasts one second and then moves on to Idle.
        clip.events.Add(new AnimationEvent { time = contactTime, functionName = "KickBall" });
        return clip;
    }

    static void Box(string path, GameObject parent, Vector3 position, Vector3 size, string layer = null)
    {
        GameObject go = Obj(path, parent);
        // This is a world position, not a local one: stadium sits at the origin, so it is the same
        // here, but it would differ under a moved parent.
        go.transform.position = position;
        go.AddComponent<BoxCollider>().size = size;
        // The layer is set on this object only. Obj copied the parent's layer only when it created
        // an object, so Goal itself keeps the layer it was made with.
        if (layer != null)
            go.layer = LayerMask.NameToLayer(layer);
    }

    static void Hud(InGameManager m, GameObject ui)
    {
        m.topAnchor = Add<UIAnchor>("TopAnchor", ui);
        GameObject top = m.topAnchor.gameObject;
        CareerTopInfoController info = Add<CareerTopInfoController>("TopInfo", top);
        m.topInfoController = info;
        GameObject g = info.gameObject;
        info.singleStageInfoGroup = Obj("Stage", g);
        info.stageLabel = Label("Stage/StageLabel", g);
        info.remainBallLabel = Label("Stage/BallLabel", g);
        info.scoreGage = Add<UISprite>("Stage/ScoreGage", g);
        // There are three goal tiers, and tier i gets i + 1 stars: Goal0 has one star and Goal2
        // has three.
        info.scoreGageObjs = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            info.scoreGageObjs[i] = Obj("Stage/Goal" + i, g);
            Label("Score", info.scoreGageObjs[i]);
            for (int s = 0; s <= i; s++)
                Add<UISprite>("Stars/Star" + s, info.scoreGageObjs[i]);
        }
        info.minigameInfoGroup = Obj("Mini", g);
        info.miniScoreLabel = Label("Mini/ScoreLabel", g);
        // The Multi group starts inactive, and BuildVersus fills it in later.
        info.multiGameInfoGroup = Obj("Multi", g, false);
        info.ballSpeedInfoGroup = Obj("BallSpeed", g);
        Add<UISprite>("BallSpeed/BG", g);
        Label("BallSpeed/BallSpeedLabel", g);

        m.topLeftAnchor = Add<UIAnchor>("TopLeftAnchor", ui);
        m.topRightAnchor = Add<UIAnchor>("TopRightAnchor", ui);
        m.timmerController = Add<TimmerController>("TopRightAnchor/Timer", ui);
        m.timmerController.timmerLabel = Label("TopRightAnchor/Timer/TimeLabel", ui);
        // This button calls the same method as the pause group's ResumeButton.
        m.pauseButton = Button("TopRightAnchor/PauseButton", ui, m, "OnPauseButton");
        m.bottomLeftAnchor = Add<UIAnchor>("BottomLeftAnchor", ui);
        m.movePlayerLimitController = Add<MovePlayerLimitUIController>("BottomLeftAnchor/MoveLimit", ui);
        m.movePlayerLimitController.moveLimitRemainPlayerLabel = Label("BottomLeftAnchor/MoveLimit/RemainLabel", ui);
        m.movePlayerLimitController.moveLimitRemainGage = Add<UISprite>("BottomLeftAnchor/MoveLimit/Gage", ui);
        m.movePlayerLimitTimeOutUI = Obj("MoveLimitTimeOut", ui, false);
        Label("MoveLimitTimeOut/Label", ui, "TIME OVER");
        m.systemMessage = Label("SystemMessage", ui).gameObject;
        // The message is hidden at first, and its AutoDeactive delay is 2 seconds.
        m.systemMessage.SetActive(false);
        m.systemMessage.AddComponent<AutoDeactive>().delayTime = 2f;
        m.bonusAlret = Obj("BonusAlert", ui, false);
        m.bonusAlret.AddComponent<AutoDeactive>().delayTime = 2f;
        Add<UISprite>("ICON", m.bonusAlret);
        Label("COUNT", m.bonusAlret);
    }

    static SingleResultController Results(InGameManager m, GameObject ui)
    {
        SingleResultController r = Add<SingleResultController>("SingleResult", ui);
        GameObject go = r.gameObject;
        r.playerController = m.playerController;

        r.winResultObject = Obj("WinResult", go, false);
        Label("WinResult/Title", go, "STAGE CLEAR");
        r.successStars = new GameObject[3];
        for (int i = 0; i < 3; i++)
            r.successStars[i] = Label("WinResult/Stars/Star" + i, go, "STAR").gameObject;
        r.rewardGroup = Obj("WinResult/RewardGroup", go);
        r.rewardCoinLabel = Label("WinResult/RewardGroup/RewardCoinLabel", go);
        // The win panel and the mini-game panel each have an ad button calling the same reward
        // method. Both are collected into rewardViewADs at the end.
        GameObject winAd = Button("WinResult/RewardGroup/ViewAD", go, r, "StartStageClearBonusCoinReward");
        r.continueGroup = Obj("WinResult/HelpRestartInfo", go);
        GameObject cg = r.continueGroup;
        Button("HelpRestartButton", cg, m, "OnSpecialContinueGame");
        Label("HelpRestartButton/ContinueDiaLabel", cg);
        Button("ViewADHelpRestartButton", cg, m, "OnSpecialViewADContinueGame");
        // Both continue buttons get the same grid, with ball and time labels.
        foreach (string b in new[] { "HelpRestartButton", "ViewADHelpRestartButton" })
        {
            Add<UIGrid>(b + "/ContinueGrid", cg);
            Label(b + "/ContinueGrid/PlusBallLabel", cg);
            Label(b + "/ContinueGrid/ResetTimeLabel", cg);
        }
        r.exitButtonGroup = Obj("WinResult/ButtonGrid", go);
        // The button grid's UIGrid is kept so the exit buttons can be laid out.
        r.winResultButtons = r.exitButtonGroup.AddComponent<UIGrid>();
        r.nextStageButton = Button("WinResult/ButtonGrid/NextStageButton", go, m, "OnNextStage");
        Button("WinResult/ButtonGrid/RetryButton", go, m, "OnRestartButton");
        Button("WinResult/ButtonGrid/GoToLobbyButton", go, m, "OnExitGame");
        r.nextStageEffect = Obj("WinResult/NextStageEffect", go, false);

        r.loseResultObject = Obj("LoseResult", go, false);
        Label("LoseResult/Title", go, "STAGE FAILED");
        // Continue buttons on the lose panel call the same manager methods as the win panel's
        // HelpRestartInfo buttons.
        Button("LoseResult/ContinueButton", go, m, "OnSpecialContinueGame");
        r.continueCostLabel = Label("LoseResult/ContinueButton/CostLabel", go);
        r.specialContGrid = Add<UIGrid>("LoseResult/ContinueButton/Grid", go);
        r.specialContAddBall = Label("LoseResult/ContinueButton/Grid/AddBall", go);
        r.specialContAddTime = Label("LoseResult/ContinueButton/Grid/AddTime", go);
        Button("LoseResult/ViewADContinueButton", go, m, "OnSpecialViewADContinueGame");
        r.ad_specialContGrid = Add<UIGrid>("LoseResult/ViewADContinueButton/Grid", go);
        r.ad_specialContAddBall = Label("LoseResult/ViewADContinueButton/Grid/AddBall", go);
        r.ad_specialContAddTime = Label("LoseResult/ViewADContinueButton/Grid/AddTime", go);
        Button("LoseResult/ButtonGrid/RetryButton", go, m, "OnRestartButton");
        Button("LoseResult/ButtonGrid/GoToLobbyButton", go, m, "OnExitGame");

        r.minigameResult = Obj("MiniResult", go, false);
        Label("MiniResult/Title", go, "MINI GAME");
        r.miniScoreLabel = Label("MiniResult/ScoreLabel", go);
        r.miniRewardCoinLabel = Label("MiniResult/RewardCoinLabel", go);
        GameObject miniAd = Button("MiniResult/ViewAD", go, r, "StartStageClearBonusCoinReward");
        Button("MiniResult/ButtonGrid/RetryButton", go, m, "OnRestartButton");
        Button("MiniResult/ButtonGrid/GoToLobbyButton", go, m, "OnExitGame");
        r.rewardViewADs = new[] { winAd, miniAd };
        return r;
    }

    static void Pause(InGameManager m, GameObject ui)
    {
        m.pauseGameGroup = Obj("PauseGroup", ui);
        GameObject go = m.pauseGameGroup;
        Label("Title", go, "PAUSE");
        Button("ResumeButton", go, m, "OnPauseButton");
        Button("RestartButton", go, m, "OnRestartButton");
        Button("ExitButton", go, m, "OnExitGame");
        Button("HelpButton", go, m, "ClickedOpenHelpDialog");
        m.helpDialog = Obj("HelpDialog", go, false);
        // The help pages live under the inactive HelpDialog. Page0 starts active and Page1 starts
        // hidden.
        m.helpTutoGroups = new[] { Obj("HelpDialog/Page0", go), Obj("HelpDialog/Page1", go, false) };
        Label("HelpDialog/Page0/Label", go, "Swipe from the ball towards a target to kick.");
        Label("HelpDialog/Page1/Label", go, "Swipe faster for a harder shot; bend the swipe to curve the ball.");
        m.nextButton = Button("HelpDialog/NextButton", go, m, "ClickedNextHelpButton");
        Button("HelpDialog/CloseButton", go, m, "ClickedCloseHelpDialog");
    }

    static void Tutorials(InGameManager m, GameObject ui)
    {
        // Each delay is how long that tutorial stays open before AutoDeactive closes it.
        m.tutorial_basicKick = Tutorial(m, ui, "Tutorial_BasicKick", 10.8f, "Swipe up from the ball to kick it at a target.", "Start", "End");
        m.tutorial_curveKick = Tutorial(m, ui, "Tutorial_CurveKick", 6.0f, "Bend your swipe to curve the ball.", "Start", "End");
        m.tutorial_cornerPoint = Tutorial(m, ui, "Tutorial_CornerPoint", 7.9f, "Targets in the corners score more.", "Target", "CornerTargets");
        m.tutorial_BreakRing = Tutorial(m, ui, "Tutorial_BreakRing", 6.43f, "Break the rings before the target.");
        m.tutorial_kickSpeed = Tutorial(m, ui, "Tutorial_KickSpeed", 19.5f, "Swipe faster for a faster ball.");
    }

    /// <summary>A tutorial that closes itself after delay, the time InGameManager gives it before ReadyControl.</summary>
    static GameObject Tutorial(InGameManager m, GameObject ui, string name, float delay, string text, params string[] markers)
    {
        GameObject go = Obj(name, ui);
        // Marker names become empty child objects.
        go.AddComponent<AutoDeactive>().delayTime = delay;
        foreach (string marker in markers)
            Obj(marker, go);
        Add<UIAnchor>("Anchor", go);
        Label("Anchor/Label", go, text);
        Button("Anchor/SkipButton", go, m, "OnSkipTutorial");
        // The tutorial is deactivated only after all its children exist, so every child is built
        // under an active parent.
        go.SetActive(false);
        return go;
    }

    static partial void BuildVersus(InGameManager m, GameObject ui, GameObject stadium);
}
