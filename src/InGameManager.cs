/*
 * Runs one match scene of a ball-kicking game in career, mini-game and multi modes. Awake prepares
 * user, rival and stage data, creating defaults when the scene starts without them, and loads the
 * stage prefab and flags; Start places the players and may play a tutorial before kicks are
 * allowed. Each kick runs KickStartBall, then KickEndBall three seconds later, which either resets
 * for the next kick or calls EndProcess; in multi modes Update fires rival kicks on a timer and
 * ends through MultiEndProcess and _delayMultiEnd. The isEndGame flag, once set, blocks further
 * scoring, kick checks and resets, while the global Common class carries the play mode and stage
 * data between scenes.
 */
using Assets.Scripts.Util;
using Leguar.TotalJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Thinksquirrel.Matinee;
using UnityEngine;

/// <summary>
/// Scene-level controller that other components reach through the static Instance; most of its
/// public methods are button handlers or ad callbacks.
/// </summary>
public class InGameManager : MonoBehaviour
{
	/// <summary>
	/// Set to this object in Awake, so Instance is null until this scene's Awake has run.
	/// </summary>
	private static InGameManager _instance;

	// Inspector
	public PlayerController playerController;

	/// <summary>
	/// Second player driven by RivalKickStart; it is only active in the multi modes and is hidden
	/// in Start otherwise.
	/// </summary>
	public PlayerController rivalPlayerController;
	public Camera mainCamera;
	public Camera uiCamera;

	public UIRoot uiRoot;
	public UIAnchor topAnchor;
	public UIAnchor topLeftAnchor;
	public UIAnchor topRightAnchor;
	public UIAnchor bottomLeftAnchor;
	public UIAnchor multiTopInfotopLeftAnchor;
	public UIAnchor multiTopInfotoptopRightAnchor;

	/// <summary>
	/// Set once a result is shown; KickStartBall, KickEndBall, AddScore, RivalReset and most of
	/// Update return early while it is true, and the continue flows clear it again.
	/// </summary>
	public bool isEndGame = false;
	public SkinnedMeshRenderer[] home_flags = null;
	public SkinnedMeshRenderer[] away_flags = null;
	public StadiumBannerController stadiumBannerController;

	public Transform victoryPlayerPos;
	public Transform defeatPlayerPos;

	public GameObject multiResultObjectGroup;
	public GameObject multiPreScoreObjectGroup;
	public GameObject loadingUI;
	public TimmerController timmerController;
	public CareerTopInfoController topInfoController;
	public MovePlayerLimitUIController movePlayerLimitController;
	public GameObject movePlayerLimitTimeOutUI;
	public GameObject pauseGameGroup;
	public SingleResultController singleResultController;
	public MultiResultController multiResultController;
	public StageController stageController;
	public GameObject systemMessage;
	public GameObject pauseButton;
	public ChageDiaCoinController chargePopupController;
	public GameObject bonusAlret;

	public GameObject tutorial_basicKick;
	public GameObject tutorial_curveKick;
	public GameObject tutorial_cornerPoint;
	public GameObject tutorial_BreakRing;
	public GameObject tutorial_kickSpeed;
	/// <summary>
	/// Seconds between a rival kick and its reset; Awake sets 3.5 for every multi mode and leaves
	/// it 0 otherwise, and Update schedules the next rival kick this value plus 0.5 seconds later.
	/// </summary>
	private float rivalKickDelayTime = 0f;
	// AD Video Referance
	bool isRewardAdsSuccess = false;
	/// <summary>
	/// Gold granted by the latest reward video, worked out in OnRewardAdCallback and paid out in
	/// AddRewardAds.
	/// </summary>
	int rewardVideoPrice = 0;
	/// <summary>
	/// Error text from a failed reward video, added to the end of the failure dialog.
	/// </summary>
	string rewardAdsMsg = string.Empty;

	// Static Reference
	public static InGameManager Instance {
		get	{
			return _instance;
		}

		set {
			_instance = Instance;
		}
	}

	/// <summary>
	/// While true, Update disables the kick controller every frame, so no kick can start until
	/// ReadyControl or a non-tutorial stage clears it.
	/// </summary>
	private bool isPlayTutorial = true;
	public float curvedDistanceMulti = 1f;

	/// <summary>
	/// Countdown in seconds to the next rival kick; it starts at 2, so the first rival kick comes
	/// two seconds into a multi match.
	/// </summary>
	private float remainKickTime = 2f;

	/// <summary>
	/// Runs before Start and sets up the shared data that Start, the UI controllers and the stage
	/// rely on, so the order of its steps matters.
	/// </summary>
	private void Awake() {
		// On tall-notch devices the UI root fits width instead of height and the anchors move 100
		// pixels inward from the top and bottom edges; the tutorial overlays are stretched
		// vertically, and their Start, End and Target children are widened back to match.
		if ( PlatformToolsManager.Instance.isiPhoneXDevice ) {
			uiRoot.fitWidth = true;
			uiRoot.fitHeight = false;

			topAnchor.pixelOffset = new Vector2( 0.0f, -100.0f );
			topLeftAnchor.pixelOffset = new Vector2( 0.0f, -100.0f );
			topRightAnchor.pixelOffset = new Vector2( 0.0f, -100.0f );
			bottomLeftAnchor.pixelOffset = new Vector2( 0.0f, 100.0f );

			multiTopInfotopLeftAnchor.pixelOffset = new Vector2( 0.0f, -100.0f );
			multiTopInfotoptopRightAnchor.pixelOffset = new Vector2( 0.0f, -100.0f );

			tutorial_basicKick.transform.localScale = new Vector3( 1.0f, 1.2f, 1.0f );
			tutorial_basicKick.transform.Find( "Start" ).gameObject.transform.localScale = new Vector3( 1.2f, 1.0f, 1.0f );
			tutorial_basicKick.transform.Find( "End" ).gameObject.transform.localScale = new Vector3( 1.2f, 1.0f, 1.0f );

			tutorial_curveKick.transform.localScale = new Vector3( 1.0f, 1.2f, 1.0f );
			tutorial_curveKick.transform.Find( "Start" ).gameObject.transform.localScale = new Vector3( 1.2f, 1.0f, 1.0f );
			tutorial_curveKick.transform.Find( "End" ).gameObject.transform.localScale = new Vector3( 1.2f, 1.0f, 1.0f );

			tutorial_cornerPoint.transform.localScale = new Vector3( 1.0f, 1.2f, 1.0f );
			tutorial_cornerPoint.transform.Find( "Target" ).gameObject.transform.localScale = new Vector3( 1.2f, 1.0f, 1.0f );
			tutorial_cornerPoint.transform.Find( "CornerTargets" ).gameObject.transform.localScale = new Vector3( 1.0f, 0.8f, 1.0f );
			tutorial_cornerPoint.transform.Find( "CornerTargets" ).gameObject.transform.localPosition = new Vector3( 0.0f, 30.0f, 0.0f );

			tutorial_basicKick.transform.Find( "Anchor" ).GetComponent<UIAnchor>().pixelOffset = new Vector2( 0.0f, 100.0f );
			tutorial_curveKick.transform.Find( "Anchor" ).GetComponent<UIAnchor>().pixelOffset = new Vector2( 0.0f, 100.0f );
			tutorial_cornerPoint.transform.Find( "Anchor" ).GetComponent<UIAnchor>().pixelOffset = new Vector2( 0.0f, 100.0f );
			tutorial_BreakRing.transform.Find( "Anchor" ).GetComponent<UIAnchor>().pixelOffset = new Vector2( 0.0f, 100.0f );
			tutorial_kickSpeed.transform.Find( "Anchor" ).GetComponent<UIAnchor>().pixelOffset = new Vector2( 0.0f, 100.0f );
		}
		// With no user loaded, the databases and a default user are initialised here, so this
		// scene can run even when no earlier scene prepared them.
		if ( Common.mainUserInfo == null ) {
			Application.targetFrameRate = 45;

			Prefs.Initialize();
			StringDatabase.Initialize();
			GameDataBase.GetInstance().Initialize();
			GameDataBase.GetInstance().LoadData();

			Common.mainUserInfo = new UserInfo();
			Common.mainUserInfo.LoadData();
			Common.mainUserInfo.userUUID = "Player1";
			Common.mainUserInfo.countryCode = "KR";
		}

		// Clears any banner from an earlier scene and preloads an interstitial for the pause menu.
		AdMobMediationManager.Instance.DestroyBanner();
		AdMobMediationManager.Instance.LoadInterstitialAdx();

        // Every multi mode uses the same 3.5-second rival delay; other modes keep the default of
        // 0, which is not read because rival kicks only run in multi.
        switch ( Common.gamePlayMode ) {
            case GamePlayMode.Multi_0: {
				rivalKickDelayTime = 3.5f;
			}
			break;
        case GamePlayMode.Multi_1: {
				rivalKickDelayTime = 3.5f;
			}
			break;
        case GamePlayMode.Multi_2: {
				rivalKickDelayTime = 3.5f;
			}
			break;
        case GamePlayMode.Multi_3: {
				rivalKickDelayTime = 3.5f;
			}
			break;
        case GamePlayMode.Multi_4: {
				rivalKickDelayTime = 3.5f;
			}
			break;
        }

		// Reset here because the field value would otherwise carry over when the scene reloads the
		// same component setup.
		remainKickTime = 2f;
		if ( Common.gamePlayMode >= GamePlayMode.Multi_0 && Common.gamePlayMode <= GamePlayMode.Multi_4 ) {
			// The betting price is taken from the user's gold as a negative amount; the reason
			// string is always built from Multi_0, whichever multi mode is in play.
			Common.mainUserInfo.SetUserGold( NetworkManager.Instance.bettingPrice * -1, GamePlayMode.Multi_0.ToString() + "_BettingPrice" );
		}

		// With no rival loaded in a multi mode, a rival is built with random equipment and a
		// default stage record, and the mode is forced to Multi_0 so the rest of Awake and
		// RivalKickStart use its settings.
		if ( Common.rivalUserInfo == null && Common.gamePlayMode >= GamePlayMode.Multi_0 && Common.gamePlayMode <= GamePlayMode.Multi_4 ) {
			Common.rivalUserInfo = new UserInfo();
			Common.rivalUserInfo.userUUID = "Player2";
			Common.rivalUserInfo.countryCode = "North-Korea";

			ItemData[] itemDatas = GameDataBase.GetInstance().GetItemDatasByPartstype(PlayerPartsType.Ball);
			// The integer form of Random.Range excludes its upper bound, so each pick is a valid
			// index into that part's item list.
			Common.rivalUserInfo.equipItemIndexs[ (int)PlayerPartsType.Ball ] = UnityEngine.Random.Range( 0, itemDatas.Length );

			itemDatas = GameDataBase.GetInstance().GetItemDatasByPartstype( PlayerPartsType.Hair );
			Common.rivalUserInfo.equipItemIndexs[ (int)PlayerPartsType.Hair ] = UnityEngine.Random.Range( 0, itemDatas.Length );

			itemDatas = GameDataBase.GetInstance().GetItemDatasByPartstype( PlayerPartsType.Glasses );
			Common.rivalUserInfo.equipItemIndexs[ (int)PlayerPartsType.Glasses ] = UnityEngine.Random.Range( 0, itemDatas.Length );

			itemDatas = GameDataBase.GetInstance().GetItemDatasByPartstype( PlayerPartsType.Top );
			Common.rivalUserInfo.equipItemIndexs[ (int)PlayerPartsType.Top ] = UnityEngine.Random.Range( 0, itemDatas.Length );

			itemDatas = GameDataBase.GetInstance().GetItemDatasByPartstype( PlayerPartsType.Bottom );
			Common.rivalUserInfo.equipItemIndexs[ (int)PlayerPartsType.Bottom ] = UnityEngine.Random.Range( 0, itemDatas.Length );

			itemDatas = GameDataBase.GetInstance().GetItemDatasByPartstype( PlayerPartsType.Socks );
			Common.rivalUserInfo.equipItemIndexs[ (int)PlayerPartsType.Socks ] = UnityEngine.Random.Range( 0, itemDatas.Length );

			itemDatas = GameDataBase.GetInstance().GetItemDatasByPartstype( PlayerPartsType.Shoes );
			Common.rivalUserInfo.equipItemIndexs[ (int)PlayerPartsType.Shoes ] = UnityEngine.Random.Range( 0, itemDatas.Length );

			Common.rivalUserInfo.equipItemIndexs[ (int)PlayerPartsType.Skin ] = UnityEngine.Random.Range( 0, Common.skinColors.Length );
			Common.rivalUserInfo.equipItemIndexs[ (int)PlayerPartsType.HairColor ] = UnityEngine.Random.Range( 0, Common.hairColors.Length );

			Common.currentStageData = new StageData();
			Common.gamePlayMode = GamePlayMode.Multi_0;
			Common.currentStageData.limitTime = 3;
			// The multi stage index is offset by 100000; the prefab path below subtracts it again
			// to get the Multi_ number.
			Common.currentStageData.index = ( int )Common.gamePlayMode - 2 + 100000;
			Common.currentStageData.score0 = 100000;
			Common.currentStageData.score1 = 200000;
			Common.currentStageData.score2 = 300000;
		}

		_instance = this;
		Common.currentScene = ScenePosition.InGame;

		// A stage already in the scene is used as it is; its name must hold the stage index after
		// the first underscore, so "Stage_12" gives 12, and in career that index selects the stage
		// data.
		stageController = ( StageController )GameObject.FindObjectOfType( typeof( StageController ) );
		if ( null != stageController ) {
			int stageIndex = int.Parse( stageController.gameObject.name.Split( new char[] { '_' } )[1] );
			if ( Common.gamePlayMode == GamePlayMode.Career ) {
				Common.currentStageData = GameDataBase.GetInstance().stageDatase[stageIndex];
			}
		} else {
			// With no stage in the scene, a prefab is chosen by mode: career uses the stage index,
			// mini subtracts 10000 and multi subtracts 100000, so a mini index of 10003 loads
			// Stage_Mini_3.
			GameObject stageObject = null;
			if ( Common.gamePlayMode == GamePlayMode.Career ) {
				stageObject = Common.ResourceLoad( "Prefabs/Stage/Stage_" + Common.currentStageData.index.ToString(), FileType.prefab ) as GameObject;
			} else if ( Common.gamePlayMode == GamePlayMode.Single_Mini ) {
				stageObject = Common.ResourceLoad( "Prefabs/Stage/Stage_Mini_" + (Common.currentStageData.index - 10000).ToString(), FileType.prefab ) as GameObject;
			} else if ( Common.gamePlayMode >= GamePlayMode.Multi_0 && Common.gamePlayMode <= GamePlayMode.Multi_4 ) {
				stageObject = Common.ResourceLoad( "Prefabs/Stage/Multi_" + (Common.currentStageData.index - 100000).ToString(), FileType.prefab ) as GameObject;
			}

			// Instantiate is only given a loaded prefab when the mode matched one of the three
			// branches above.
			stageObject = GameObject.Instantiate( stageObject, Vector3.zero, Quaternion.identity );
			stageController = stageObject.GetComponent<StageController>();
		}

		playerController.ResetCurrentData();

		string myWorldName = string.Empty;
		string rivalWorldName = string.Empty;
		
		// In multi the home and away flags come from each player's country code; in other modes
		// the home flag comes from the stage group, or from the user's country in mini, and the
		// away flag is always the user's country.
		if ( Common.gamePlayMode >= GamePlayMode.Multi_0 && Common.gamePlayMode <= GamePlayMode.Multi_4 ) {
			myWorldName = CountryCodeDatabase.GetNationalFlagName( Common.mainUserInfo.countryCode );
			rivalWorldName = CountryCodeDatabase.GetNationalFlagName( Common.rivalUserInfo.countryCode );
		} else {
			if ( Common.gamePlayMode != GamePlayMode.Single_Mini ) {
				myWorldName = GameDataBase.GetInstance().stageGroupDatase[Common.currentStageData.group].flagName;
			} else {
				myWorldName = CountryCodeDatabase.GetNationalFlagName( Common.userCountryCode );
			}
			rivalWorldName = CountryCodeDatabase.GetNationalFlagName( Common.userCountryCode );
		}

		for ( int i = 0; i < home_flags.Length; ++i ) {
			home_flags[i].material.mainTexture = Common.ResourceLoad( "Graphics/Texture/WorldFlags/" + myWorldName, FileType.prefab ) as Texture;

			// When no texture exists under the flag name, a fallback is chosen by stage index:
			// indices above 14 use "none", lower ones use "Meltatix".
			if ( null == home_flags[i].material.mainTexture ) {
				home_flags[i].material.mainTexture = Common.ResourceLoad( "Graphics/Texture/WorldFlags" + ((Common.currentStageData.index > 14) ? "/none" : "/Meltatix" ), FileType.prefab ) as Texture;
			}
		}

		for ( int i = 0; i < away_flags.Length; ++i ) {
			away_flags[i].material.mainTexture = Common.ResourceLoad( "Graphics/Texture/WorldFlags/" + rivalWorldName, FileType.prefab ) as Texture;

			if ( null == away_flags[i].material.mainTexture ) {
				away_flags[i].material.mainTexture = Common.ResourceLoad( "Graphics/Texture/WorldFlags" + ((Common.currentStageData.index > 14) ? "/none" : "/Meltatix" ), FileType.prefab ) as Texture;
			}
		}

		// The top info and timer are seeded from the stage data chosen above, so they must run
		// after the stage is resolved.
		topInfoController.Initialize(Common.currentStageData);
		timmerController.Initialize(Common.currentStageData.limitTime);
		pauseGameGroup.SetActive( false );

		// The pause button is only offered in the Single_Mini and Single_Stage modes.
		pauseButton.SetActive((Common.gamePlayMode == GamePlayMode.Single_Mini) || (Common.gamePlayMode == GamePlayMode.Single_Stage));

		// Restores normal time in case the scene was reloaded while the game was paused at time
		// scale 0.
		Time.timeScale = 1f;

		multiResultObjectGroup.SetActive( false );
	}

	/// <summary>
	/// Callback given to the move-limit controller for when the player runs out of time to kick: it
	/// locks input, plays the defeat animation, shows the timeout UI and uses up one ball, then
	/// treats the turn as a finished kick after 3 seconds.
	/// </summary>
	void EndLimitTimeout() {
		playerController.kickController.isEnableController = false;
		playerController.animator.Play( "Defeat_MoveLimit" );
		UIHelper.ResetForwardTweener(movePlayerLimitTimeOutUI, true);
		movePlayerLimitTimeOutUI.SetActive(true);
		// The count never goes below zero, and KickEndBall later ends the game once it reaches
		// zero.
		if ( playerController.remainBall > 0 ) {
			topInfoController.SetRemainBallCount( playerController.remainBall = playerController.remainBall - 1 );
		}
		playerController.kickController.KickControllCancel();
		Invoke( "KickEndBall", 3.0f );
	}

	/// <summary>
	/// Runs after every Awake, so the stage controller and player data already exist when players
	/// are placed and targets reset.
	/// </summary>
	private void Start() {
		SoundManager.Instance.StopBGM();
		SoundManager.Instance.PlaySFX("Env_Stadium", 0f, true, 0f);

		AdMobMediationManager.Instance.DestroyBanner();

		loadingUI.SetActive(false);

		isEndGame = false;
		stageController.OnResetTarget();
		// The move-limit controller watches the current target and calls EndLimitTimeout when the
		// turn runs out, so it is set up again after every target reset.
		movePlayerLimitController.Initilaize( stageController.currentTargetControler, playerController, EndLimitTimeout );

        if (Common.gamePlayMode == GamePlayMode.Career || Common.gamePlayMode == GamePlayMode.Single_Mini) {
			playerController.transform.position = stageController.GetPlayerPosition();
			playerController.Initialize(Common.mainUserInfo);
			stageController.ResetGoalKeeper(playerController.transform.position);

            // Stage indices 0, 18, 15, 30 and 6 each show their own tutorial and enable kicking
            // only after its length in seconds, through ReadyControl; any other stage hides all
            // tutorials and enables kicking at once.
            if (Common.currentStageData.index == 0) {
				tutorial_basicKick.SetActive(true);
				Invoke("ReadyControl", 10.8f);

			} else if (Common.currentStageData.index == 18) {
				tutorial_curveKick.SetActive(true);
				Invoke("ReadyControl", 6.0f);

			} else if (Common.currentStageData.index == 15) {
				tutorial_cornerPoint.SetActive(true);
				Invoke("ReadyControl", 7.9f);

			} else if (Common.currentStageData.index == 30) {
				tutorial_BreakRing.SetActive(true);
				Invoke("ReadyControl", 6.43f);

			}else if (Common.currentStageData.index == 6) {
				tutorial_kickSpeed.SetActive(true);
				Invoke("ReadyControl", 19.5f);

			} else {
				tutorial_basicKick.SetActive(false);
				tutorial_curveKick.SetActive(false);
				tutorial_cornerPoint.SetActive(false);
				tutorial_kickSpeed.SetActive(false);
				tutorial_BreakRing.SetActive(false);
				playerController.kickController.isEnableController = true;
				isPlayTutorial = false;
				ChangeCameraFieldView();
			}

			rivalPlayerController.gameObject.SetActive(false);

		} else if (Common.gamePlayMode >= GamePlayMode.Multi_0 && Common.gamePlayMode <= GamePlayMode.Multi_4 ) {
			playerController.transform.position = stageController.GetPlayerPosition();
			rivalPlayerController.transform.position = stageController.GetRivalPlayerPosition();
			rivalPlayerController.gameObject.SetActive(true);
			
			playerController.Initialize(Common.mainUserInfo);
			rivalPlayerController.Initialize(Common.rivalUserInfo);
			
			isPlayTutorial = false;
		}

		SoundManager.Instance.PlaySFX( "Whistle" );
		++GameManager.Instance.showedInterstitialAdCount;

        // If the player left the match room before the scene started, the player forfeits: their
        // score is set to 0, a rival with no score is given a random 10 to 50, and the timer is
        // zeroed.
        if (NetworkManager.Instance.isLeftRoom && Common.gamePlayMode >= GamePlayMode.Multi_0 && Common.gamePlayMode <= GamePlayMode.Multi_4 ) {
			playerController.currentScore = 0;

            if ( rivalPlayerController.currentScore <= 0 ) {
				int[] randomScore = new int[] { 10, 20, 30, 40, 50 };
				rivalPlayerController.currentScore = randomScore[UnityEngine.Random.Range(0, randomScore.Length)];
			}

			timmerController.currentRemainTime = 0f;
			DialogController.CreateDialog( StringDatabase.GetString( "UI_DialogTitleMessage" ), StringDatabase.GetString( "SYSTEM_MSG_BattleRoomOut" ), DialogController.DialogType.CONFIRM );
		}

        // Stages from index 30 up set the interstitial game count to 1; earlier stages set it to
        // 2.
        if (Common.currentStageData.index >= 30) {
			GameDataBase.GetInstance().interstitialAdGameCount = 1;
		}  else {
			GameDataBase.GetInstance().interstitialAdGameCount = 2;
		}
	}

	/// <summary>
	/// Ends a tutorial wait; CancelInvoke stops any other pending ReadyControl, such as the one
	/// left behind when OnSkipTutorial schedules its own.
	/// </summary>
	private void ReadyControl() {
		CancelInvoke("ReadyControl");
		isPlayTutorial = false;
		playerController.kickController.isEnableController = true;

		ChangeCameraFieldView();
	}


	/// <summary>
	/// Uses a wider view on tall screens: 2436x1125 gives a ratio of about 2.17, above the
	/// threshold, so 70 degrees; 1920x1080 gives 1.78, so 60.
	/// </summary>
	void ChangeCameraFieldView() {
        float aspect = (float)Screen.height / (float)Screen.width;
        if (aspect > 1.8888888f) {
            mainCamera.fieldOfView = 70f;
        } else {
            mainCamera.fieldOfView = 60f;
        }
    }

    // Pause 버튼을 눌렀을 경우.
    public void OnPauseButton() {

        // The first press shows an interstitial, opens the pause group and freezes time; the next
        // press closes the help dialog if it is open, and otherwise closes the pause group and
        // resumes.
        if ( false == pauseGameGroup.activeInHierarchy ) {
            CytarenSdk.Instance.ShowInterstitial();
            pauseGameGroup.SetActive( true );
			Time.timeScale = 0f;
			playerController.kickController.isEnableController = false;
		} else {
            if (helpDialog.activeInHierarchy) {
                ClickedCloseHelpDialog();
            } else {
                pauseGameGroup.SetActive(false);
                Time.timeScale = 1f;
                playerController.kickController.isEnableController = true;
            }
        }
        // Called on both paths so a camera shake does not keep running while paused or carry on
        // after resuming.
        playerController.playerBall.StopShakeCamera();
    }

	// 재시작 팝업에서 재시작 했을 경우.
	public void OnRestartButton() {
		// Reloads the InGame scene with the current stage data unchanged, apart from the new
		// random mini stage that RestartGame picks.
		EndAdmobGameRestart();
	}

	public void EndAdmobGameRestart() {
		StartCoroutine( RestartGame() );
	}

	// 게임 종료하기 팝업에서 종료를 눌렀을 경우.
	public void OnExitGame() {
		StartCoroutine( ExitGame() );
	}

	// 튜토리얼에서 넘어가기 버튼을 눌렀을 경우.
	public void OnSkipTutorial() {
		tutorial_basicKick.SetActive(false);
		tutorial_curveKick.SetActive(false);
		tutorial_cornerPoint.SetActive(false);
		tutorial_BreakRing.SetActive(false);
		tutorial_kickSpeed.SetActive(false);

		// The short delay lets the tutorial overlays close before ReadyControl enables kicking.
		Invoke("ReadyControl", 0.2f);
	}
	
	// 확인 팝업창에 예 버튼을 눌렀을 경우.
	public void OnSpecialContinueGame() {
        // Buying a continue needs at least stageContinueCashValue cash; when the user has less,
        // the dialog's listener opens the charge popup and nothing is spent.
        if ( Common.stageContinueCashValue > Common.mainUserInfo.GetUserCash() ) {
            System.Action cancelListener = () => {
                UIHelper.ResetForwardTweener( chargePopupController.gameObject, true );
                chargePopupController.gameObject.SetActive( true );
            };
            DialogController.CreateDialog( LocalizationText.GetLocalizeTextByKey( "UI_DialogTitleMessage" ), LocalizationText.GetLocalizeTextByKey( "UI_NotEnoughCashDesc" ), DialogController.DialogType.CONFIRM_CANCEL, cancelListener );
            return;
        }

		// Runs when the user confirms: spends the cash, adds stageContinueAddBall balls, restarts
		// the timer with the added time on timed stages, then closes the result and resets the
		// player and targets for a fresh kick; ContinueByAd and ContinueGameAds repeat these steps
		// with the ad amounts, so the three copies need to stay the same.
		System.Action okayListener = () => {
			Common.mainUserInfo.SetUserCash( Common.stageContinueCashValue * -1, "StageContinueGame" );

			playerController.remainBall += Common.stageContinueAddBall;

			topInfoController.SetRemainBallCount( playerController.remainBall );
			if ( Common.currentStageData.limitTime > 0 ) {
				timmerController.Initialize( Common.stageContinueAddTime );
			}

			singleResultController.CloseResult();
			playerController.kickController.isEnableController = true;
			isEndGame = false;

			playerController.KickReadyPlayer();
			stageController.OnResetTarget();
			movePlayerLimitController.Initilaize( stageController.currentTargetControler, playerController, EndLimitTimeout );
			playerController.transform.position = stageController.GetPlayerPosition();
			playerController.kickController.isEnableController = true;
			movePlayerLimitTimeOutUI.SetActive(false);
			movePlayerLimitController.ResetLimitUIController();
		};

		string continueDesc = string.Empty;
		// Timed stages mention both the added balls and the added time in the confirm text;
		// untimed ones mention only the balls.
		if ( Common.currentStageData.limitTime > 0 ) {
			continueDesc = string.Format( LocalizationText.GetLocalizeTextByKey( "UI_GameContinueDescAddTime" ), Common.stageContinueAddBall, Common.stageContinueAddTime );
		} else {
			continueDesc = string.Format( LocalizationText.GetLocalizeTextByKey( "UI_GameContinueDesc" ), Common.stageContinueAddBall );
		}
		DialogController.CreateDialog( LocalizationText.GetLocalizeTextByKey( "UI_DialogTitleMessage" ), continueDesc, DialogController.DialogType.CONFIRM_CANCEL, okayListener );
	}

	// 확인 팝업창에 예 버튼을 눌렀을 경우.
	public void OnSpecialViewADContinueGame() {
		// ContinueByAd is passed as the callback to run after the video.
		CytarenSdk.PlayVideo(ContinueByAd);
	}

	/// <summary>
	/// After the video it still asks for confirmation; only on confirm are the ad amounts of balls
	/// and time applied, with no cash charged.
	/// </summary>
	public void ContinueByAd() {
		System.Action okayListener = () => {
            playerController.remainBall += Common.ad_stageContinueAddBall;

            topInfoController.SetRemainBallCount( playerController.remainBall );
            if ( Common.currentStageData.limitTime > 0 ) {
                timmerController.Initialize( Common.ad_stageContinueAddTime );
            }

            singleResultController.CloseResult();
            playerController.kickController.isEnableController = true;
            isEndGame = false;

            playerController.KickReadyPlayer();
            stageController.OnResetTarget();
            movePlayerLimitController.Initilaize(stageController.currentTargetControler, playerController, EndLimitTimeout);
            playerController.transform.position = stageController.GetPlayerPosition();
            playerController.kickController.isEnableController = true;
            movePlayerLimitTimeOutUI.SetActive(false);
            movePlayerLimitController.ResetLimitUIController();
        };

        string continueDesc = string.Empty;
		if ( Common.currentStageData.limitTime > 0 ) {
			continueDesc = string.Format( LocalizationText.GetLocalizeTextByKey( "UI_GameContinueDescAddTime" ), Common.ad_stageContinueAddBall, Common.ad_stageContinueAddTime );
		} else {
			continueDesc = string.Format( LocalizationText.GetLocalizeTextByKey( "UI_GameContinueDesc" ), Common.ad_stageContinueAddBall );
		}
		DialogController.CreateDialog( LocalizationText.GetLocalizeTextByKey( "UI_DialogTitleMessage" ), continueDesc, DialogController.DialogType.CONFIRM_CANCEL, okayListener );
	}


    /// <summary>
    /// A rewarded result grants the continue through ContinueGameAds with no confirm step; a closed
    /// video only hides the loading UI, and any other result also shows the failure dialog with the
    /// returned message.
    /// </summary>
    public void OnContinueGameAdCallback(AdMobMediationManager.AdsResult adResult, string msg) {
        if ( adResult == AdMobMediationManager.AdsResult.Rewarded ) {
			isRewardAdsSuccess = true;
            StartCoroutine(ContinueGameAds());
        } else if ( adResult == AdMobMediationManager.AdsResult.Closed ) {
			loadingUI.SetActive(false);
			isRewardAdsSuccess = false;
			RewardAdsEndBGMCheck();
        } else {
            loadingUI.SetActive(false);
			isRewardAdsSuccess = false;
			RewardAdsEndBGMCheck();

			string title = LocalizationText.GetLocalizeTextByKey( "UI_VideoAdFailTitle" );
			string desc = LocalizationText.GetLocalizeTextByKey("UI_VideoAdFailContinueGameDesc");

			DialogController.CreateDialog(title, desc + "\n\n" + msg, DialogController.DialogType.CONFIRM);
        }
    }

    /// <summary>
    /// The half-second wait runs before the loading UI is hidden and the ad-sized continue is
    /// applied.
    /// </summary>
    public IEnumerator ContinueGameAds() {
        yield return new WaitForSeconds(0.5f);

        loadingUI.SetActive(false);
		RewardAdsEndBGMCheck();

		playerController.remainBall += Common.ad_stageContinueAddBall;

		topInfoController.SetRemainBallCount( playerController.remainBall );
		if ( Common.currentStageData.limitTime > 0 ) {
			timmerController.Initialize( Common.ad_stageContinueAddTime );
		}

		singleResultController.CloseResult();
		playerController.kickController.isEnableController = true;
		isEndGame = false;

		playerController.KickReadyPlayer();
		stageController.OnResetTarget();
		movePlayerLimitController.Initilaize( stageController.currentTargetControler, playerController, EndLimitTimeout );
		playerController.transform.position = stageController.GetPlayerPosition();
		playerController.kickController.isEnableController = true;
		movePlayerLimitTimeOutUI.SetActive(false);
		movePlayerLimitController.ResetLimitUIController();
	}


	// 다음 스테이지 버튼을 눌렀을 경우.
	public void OnNextStage() {
		EndAdmobNextStage();
	}

	public void EndAdmobNextStage() {
		// Uses the stage data entry right after the current index, so stage 7 moves on to entry 8,
		// then reloads the scene with it.
		Common.currentStageData = GameDataBase.GetInstance().stageDatase[ Common.currentStageData.index + 1 ];	// 다음스테이지 계산.
		StartCoroutine( RestartGame() );
	}
	

	// 게임 종료하기
	IEnumerator ExitGame () {
		// The battle info is reset before leaving the match.
		if ( Common.gamePlayMode >= GamePlayMode.Multi_0 && Common.gamePlayMode <= GamePlayMode.Multi_4 ) {
			NetworkManager.Instance.ResetBattleInfo();
		}

		Time.timeScale = 1f;
		loadingUI.SetActive( true );
		SoundManager.Instance.StopSFX("Env_Stadium");

		// The lobby loads in the background without activating; Unity stops async progress at 0.9
		// while activation is held back, so the loop waits for that point and then lets the scene
		// switch.
		AsyncOperation async = Application.LoadLevelAsync( "MainLobby" );
		async.allowSceneActivation = false;

		while ( async.progress < 0.9f ) {
			yield return null;
		}

		async.allowSceneActivation = true;
	}

	// 게임 재시작
	IEnumerator RestartGame () {
		// Each mini-game restart picks a random index from 10000 to 10004, since the integer
		// Random.Range excludes 5, which Awake turns into Stage_Mini_0 to Stage_Mini_4.
		if ( Common.gamePlayMode == GamePlayMode.Single_Mini ) {
			Common.currentStageData.index = 10000 + UnityEngine.Random.Range(0, 5);
		}

		loadingUI.SetActive( true );

		AsyncOperation async = Application.LoadLevelAsync( "InGame" );
		async.allowSceneActivation = false;

		while ( async.progress < 0.9f ) {
			yield return null;
		}

		async.allowSceneActivation = true;
	}

	public void ResetStage() {
	}

	// 시작 공을 차는것을 체크.
	public void KickStartBall() {
		if ( true == isEndGame ) {
			return;
		}

		if ( playerController.remainBall > 0 ) {
            topInfoController.SetRemainBallCount( playerController.remainBall = playerController.remainBall -1 );
        }
		Invoke( "KickEndBall", 3f );
		stageController.OnStartKick( playerController );
		movePlayerLimitController.gameObject.SetActive(false);

        // The shown speed falls as shotPower rises: shotPower 0.7 gives (1.2 - 0.7 + 0.5) * 100 =
        // 100, and 0.2 gives 150.
        topInfoController.ShowBallSpeed( ( int )( ( 1.2f - playerController.kickController.shotPower + 0.5f ) *100f ) );
    }

	// 끝난 공을 체크.
	public void KickEndBall() {
		if ( true == isEndGame ) {
			return;
		}

		// Because && binds tighter than ||, the end condition is: an expired timer in career or
		// mini mode, or no balls left in any mode, or the top score threshold score2 reached.
		if ( (Common.gamePlayMode == GamePlayMode.Career || Common.gamePlayMode == GamePlayMode.Single_Mini) && 
			timmerController.currentRemainTime < 0
			|| playerController.remainBall <= 0
			|| playerController.currentScore >= Common.currentStageData.score2) {
			EndProcess();
			return;
		}

		stageController.OnResetTarget();
		playerController.KickReadyPlayer();
		movePlayerLimitController.Initilaize( stageController.currentTargetControler, playerController, EndLimitTimeout );
		playerController.transform.position = stageController.GetPlayerPosition();
		playerController.kickController.isEnableController = true;
		stageController.ResetGoalKeeper(playerController.transform.position);

        // Once the stage has no active targets left after the reset, the game ends even with balls
        // and time remaining.
        if ( StageController._instance.GetActiveTargetCount() <= 0 ) {
            EndProcess();
           return;
        }

		movePlayerLimitTimeOutUI.SetActive(false);
		movePlayerLimitController.ResetLimitUIController();

		// The FirstMiss achievement is unlocked once, the first time a kick ends while the score
		// is still zero or less.
		if ( ! Common.mainUserInfo.achievementFirstMiss && playerController.currentScore <= 0 ) {
			Common.mainUserInfo.achievementFirstMiss = true;
			SocialManager.Instance.UpdateAchievementDatas( SocialAchievementType.FirstMiss );
		}
	}

	// 스코어를 확인.
	public void AddScore(bool isMainPlayer, int addScore) {
		if ( true == isEndGame ) {
			return;
		}

        if ( isMainPlayer ) {
			playerController.currentScore += addScore;
            stadiumBannerController.OnGoalBanner();
            SoundManager.Instance.PlaySFX("Env_Goal");
        }
        else {
            rivalPlayerController.currentScore += addScore;
        }

        if ( Common.gamePlayMode >= GamePlayMode.Multi_0 && Common.gamePlayMode <= GamePlayMode.Multi_4 ) {
			topInfoController.SetScoreMulti( (isMainPlayer) ? playerController.currentScore : rivalPlayerController.currentScore, isMainPlayer );
		} else {
			topInfoController.SetScore( playerController.currentScore );
		}
	}

	/// <summary>
	/// Handles the back key first, then the end and timing checks, which are skipped once isEndGame
	/// is set.
	/// </summary>
	private void Update() {
		if ( Input.GetKeyDown( KeyCode.Escape ) ) {
			// The back key is ignored while loading or while an interstitial is showing.
			if (loadingUI.activeInHierarchy || AdMobMediationManager.Instance.isPlayInterstitial) {
				return;
			}

			// The back key goes to the first match: an open dialog, then a result screen whose
			// lobby button is visible, which exits to the lobby; otherwise in career or mini mode
			// it toggles pause.
			DialogController dialog = GameObject.FindObjectOfType<DialogController>();
			if ( null != dialog ) {
				SoundManager.Instance.PlaySFX( "sys_back_button" );
				dialog.AndroidBackKey();
			} else if (singleResultController.winResultObject.activeInHierarchy) {
				if ( singleResultController.winResultObject.transform.Find( "ButtonGrid/GoToLobbyButton" ).gameObject.activeInHierarchy ) {
					OnExitGame();
					SoundManager.Instance.PlaySFX( "sys_back_button" );
				}
			} else if (singleResultController.loseResultObject.activeInHierarchy) {
				if ( singleResultController.loseResultObject.transform.Find( "ButtonGrid/GoToLobbyButton" ).gameObject.activeInHierarchy ) {
					OnExitGame();
					SoundManager.Instance.PlaySFX( "sys_back_button" );
				}
			} else if (singleResultController.minigameResult.activeInHierarchy) {
				if ( singleResultController.minigameResult.transform.Find( "ButtonGrid/GoToLobbyButton" ).gameObject.activeInHierarchy ) {
					OnExitGame();
					SoundManager.Instance.PlaySFX( "sys_back_button" );
				}
			} else if( multiResultController.gameObject.activeInHierarchy ) {
				if ( multiResultController.transform.Find( "InfoGroup/GoToLobbyButton" ).gameObject.activeInHierarchy ) {
					OnExitGame();
					SoundManager.Instance.PlaySFX( "sys_back_button" );
				}
			} else {
				if ( Common.gamePlayMode == GamePlayMode.Career || Common.gamePlayMode == GamePlayMode.Single_Mini ) {
					OnPauseButton();
					SoundManager.Instance.PlaySFX( "sys_back_button" );
				}
			}
		}



		if ( true == isEndGame ) {
			return;
		}

		// Multi matches end when the timer drops below zero; the timer controller is expected to
		// keep counting down until then.
		if ( Common.gamePlayMode >= GamePlayMode.Multi_0 &&
			Common.gamePlayMode <= GamePlayMode.Multi_4 &&
			timmerController.currentRemainTime < 0 ) {
			MultiEndProcess();
			return;
		}

		// Losing the network during a multi match forfeits in the same way as leaving the room:
		// the player's score is set to 0, the rival gets 10 to 50 if it has no score, and the
		// timer is zeroed.
		if ( Common.gamePlayMode >= GamePlayMode.Multi_0 &&
		Common.gamePlayMode <= GamePlayMode.Multi_4 &&
		timmerController.currentRemainTime > 0 &&
		Application.internetReachability == NetworkReachability.NotReachable ) {
			playerController.currentScore = 0;

			if ( rivalPlayerController.currentScore <= 0 ) {
				int[] randomScore = new int[] { 10, 20, 30, 40, 50 };
				rivalPlayerController.currentScore = randomScore[UnityEngine.Random.Range( 0, randomScore.Length )];
			}

			timmerController.currentRemainTime = 0f;
			DialogController.CreateDialog( StringDatabase.GetString( "UI_DialogTitleMessage" ), StringDatabase.GetString( "SYSTEM_MSG_BattleRoomOut" ), DialogController.DialogType.CONFIRM );
		}

		remainKickTime -= Time.deltaTime;

		// With the 3.5-second delay, rival kicks come every 4 seconds, and RivalReset runs 0.5
		// seconds before each next kick.
		if ( Common.gamePlayMode >= GamePlayMode.Multi_0 && Common.gamePlayMode <= GamePlayMode.Multi_4 && remainKickTime <= 0.0f ) {
			remainKickTime = rivalKickDelayTime + 0.5f;
			RivalKickStart();
		}

		// A timed-out game only ends while the kick controller is enabled, so a kick already in
		// flight finishes first.
		if ( timmerController.currentRemainTime < 0 && playerController.kickController.isEnableController ) {
			EndProcess();
			return;
		}

		if ( isPlayTutorial ) {
			playerController.kickController.isEnableController = false;
		}
	}

	/// <summary>
	/// Shows the single-player result, counted as a clear when the score reaches score0; the
	/// isEndGame guard makes repeated calls from Update and KickEndBall harmless.
	/// </summary>
	void EndProcess() {
		if ( isEndGame ) {
			return;
		}
		isEndGame = true;
		singleResultController.OpenResult( playerController.currentScore >=Common.currentStageData.score0 );
		playerController.kickController.isEnableController = false;
	}

	/// <summary>
	/// Ends a multi match with a score preview of both names and scores, formatted with separators
	/// so 12345 shows as "12,345", then moves to the full result after 3 seconds.
	/// </summary>
	void MultiEndProcess() {
		if ( isEndGame ) {
			return;
		}

		isEndGame = true;
		playerController.kickController.isEnableController = false;
		SoundManager.Instance.PlaySFX( "ResultWhistle" );

		multiPreScoreObjectGroup.transform.Find( "LeftAnchor/P1_Name" ).GetComponent<UILabel>().text = Common.mainUserInfo.userUUID;
		multiPreScoreObjectGroup.transform.Find( "RightAnchor/P2_Name" ).GetComponent<UILabel>().text = Common.rivalUserInfo.userUUID;
		multiPreScoreObjectGroup.transform.Find( "P1_ScoreLabel" ).GetComponent<UILabel>().text = playerController.currentScore.ToString( "#,##0" );
		multiPreScoreObjectGroup.transform.Find( "P2_ScoreLabel" ).GetComponent<UILabel>().text = rivalPlayerController.currentScore.ToString( "#,##0" );

		multiPreScoreObjectGroup.SetActive( true );
		SoundManager.Instance.PlayBGM(BGMSound.MULTI_RESULT);
		Invoke( "_delayMultiEnd", 3f );
	}

	/// <summary>
	/// Swaps the scene to the result view and poses the winner and loser at their marked positions
	/// with matching animations.
	/// </summary>
	void _delayMultiEnd() {
		multiPreScoreObjectGroup.SetActive( false );
		mainCamera.gameObject.SetActive( false );
		multiResultObjectGroup.SetActive( true );

		topInfoController.gameObject.SetActive( false );
		timmerController.gameObject.SetActive( false );

		bool isDraw = false;
		PlayerController winPlayer;
		PlayerController losePlayer;

        // On a tie both players play the defeat clip and the main player fills the winner slot;
        // otherwise the higher score wins.
        if ( playerController.currentScore == rivalPlayerController.currentScore ) {
			isDraw = true;
			winPlayer = playerController;
			losePlayer = rivalPlayerController;
		} else if (playerController.currentScore >= rivalPlayerController.currentScore ) {
			winPlayer = playerController;
			losePlayer = rivalPlayerController;
        }
        else {
            winPlayer = rivalPlayerController;
            losePlayer = playerController;
        }

        stageController.gameObject.SetActive( false );
		winPlayer.playerBall.gameObject.SetActive( false );
		losePlayer.playerBall.gameObject.SetActive( false );
		winPlayer.isTargetLookat = false;
		losePlayer.isTargetLookat = false;

		// The animators are frozen while the players are moved, then Rebind returns them to their
		// default state so the result clips start from the beginning.
		losePlayer.animator.speed = 0f;
		winPlayer.animator.speed = 0f;

		winPlayer.transform.position = victoryPlayerPos.position;
		winPlayer.transform.rotation = victoryPlayerPos.rotation;

		losePlayer.transform.position = defeatPlayerPos.position;
		losePlayer.transform.rotation = defeatPlayerPos.rotation;

		winPlayer.animator.Rebind();
		losePlayer.animator.Rebind();

		if ( isDraw ) {
			winPlayer.animator.Play( "Defeat", 0 );
			losePlayer.animator.Play( "Defeat", 0 );
		} else {
			winPlayer.animator.Play( "Victory", 0 );
			losePlayer.animator.Play( "Defeat", 0 );
		}

		losePlayer.animator.speed = 1f;
		winPlayer.animator.speed = 1f;

		multiResultController.OpenResult( winPlayer, isDraw );
	}

	/// <summary>
	/// The label text is set before the tweener is reset and the object shown, so the message
	/// appears with the new text after delayTime.
	/// </summary>
	public void SystemMessage( string message, float delayTime = 0f ) {
        systemMessage.GetComponent<UILabel>().text = message;
        FMUtil.ResetTweener(systemMessage, delayTime);
		systemMessage.SetActive( true );
	}

	/// <summary>
	/// Aims the rival at one of the stage's targets chosen at random: a Fisher-Yates shuffle, then
	/// the first target still enabled, using its targetCenter when set; with no enabled target it
	/// aims at the rival's goal position.
	/// </summary>
	public void RivalKick( float shotPower, float spinPower, float fudgeFactor = 0.0f) {
		Vector3 goalEndPosition = rivalPlayerController.goalPosition.position;

        {
            GameObject[] taregets = stageController.targetObjects;
            // Seeding with whole seconds gives the same order for every shuffle started within the
            // same second; the array returned by targetObjects is reordered in place.
            System.Random ran = new System.Random( ( int )Time.time );
            int i = taregets.Length, j;
            GameObject tempGo;

            while ( i > 1 ) {
                j = ran.Next( i-- );
                tempGo = taregets[i];
                taregets[i] = taregets[j];
                taregets[j] = tempGo;
            }

            for ( int index = 0; index < taregets.Length; index++ ) {
                if ( taregets[index].GetComponent<TargetController>().IsEnableTarget() ) {
                    if ( null != taregets[index].GetComponent<TargetController>().targetCenter ) {
                        goalEndPosition = taregets[index].GetComponent<TargetController>().targetCenter.transform.position;
                    } else {
                        goalEndPosition = taregets[index].transform.position;
                    }
                    break;
                }
            }
        }

        // The kick direction uses one random value on both x and y, within plus or minus 20 times
        // shotPower, so shotPower 0.5 gives a range of -10 to 10.
        float randXpos = UnityEngine.Random.Range(-shotPower * 20f, shotPower * 20f);

        rivalPlayerController.kickController.kickDirection = new Vector3( randXpos, randXpos, 0f);
		rivalPlayerController.kickController.spinPower = spinPower;
		// The end point is moved by up to fudgeFactor on each axis; Multi_4 passes 0, so it hits
		// the exact target point.
		rivalPlayerController.kickController.ballEndPosition = goalEndPosition + new Vector3(UnityEngine.Random.Range(-fudgeFactor, fudgeFactor), UnityEngine.Random.Range(-fudgeFactor, fudgeFactor), UnityEngine.Random.Range(-fudgeFactor, fudgeFactor));
		rivalPlayerController.kickController.shotPower = shotPower;
		rivalPlayerController.StartKick();
	}

    /// <summary>
    /// Rolls shot, spin and error ranges for the current multi mode, kicks, and schedules
    /// RivalReset after rivalKickDelayTime; higher modes roll stronger kicks with a smaller error.
    /// </summary>
    public void RivalKickStart()
    {
        RivalDebugResetPosition();

		float shotPower = 0f;
		float spinPower = 0f;
		float fudgeFactor = 0f;

		switch ( Common.gamePlayMode ) {
			case GamePlayMode.Multi_0: {
				shotPower = UnityEngine.Random.Range(0.1f, 0.5f);
				spinPower = UnityEngine.Random.Range(0.1f, 0.5f);
				fudgeFactor = UnityEngine.Random.Range(0.1f, 0.4f);
				break;
			}

			case GamePlayMode.Multi_1: {
				shotPower = UnityEngine.Random.Range(0.3f, 0.8f);
				spinPower = UnityEngine.Random.Range(0.3f, 0.8f);
				fudgeFactor = UnityEngine.Random.Range(0.1f, 0.3f);
				break;
			}

			case GamePlayMode.Multi_2: {
				shotPower = UnityEngine.Random.Range(0.5f, 1f);
				spinPower = UnityEngine.Random.Range(0.5f, 1f);
				fudgeFactor = UnityEngine.Random.Range(0.0f, 0.2f);
				break;
			}

			case GamePlayMode.Multi_3: {
				shotPower = UnityEngine.Random.Range(0.7f, 1.2f);
				spinPower = UnityEngine.Random.Range(0.7f, 1.2f);
				fudgeFactor = UnityEngine.Random.Range(0.0f, 0.2f);
				break;
			}

			case GamePlayMode.Multi_4: {
				shotPower = UnityEngine.Random.Range(0.9f, 1.5f);
				spinPower = UnityEngine.Random.Range(0.9f, 1.5f);
				fudgeFactor = 0.0f;
				break;
			}

		}

		RivalKick(shotPower, spinPower, fudgeFactor);
		Invoke("RivalReset", rivalKickDelayTime);
    }

    public void RivalDebugKick(GameObject selecteObject) {
		RivalDebugResetPosition();
		// The selected object's name must be a number; a name of "7" gives power 0.7.
		float power = int.Parse( selecteObject.name.ToString() ) / 10f;
		RivalKick( power, 0.0f);
		Invoke( "RivalReset", 3.0f);
	}

	/// <summary>
	/// Returns the rival to its kick position and resets the targets; skipped once the game has
	/// ended.
	/// </summary>
	public void RivalReset() {
		if ( true == isEndGame ) {
			return;
		}

		rivalPlayerController.KickReadyPlayer();
		rivalPlayerController.transform.position = stageController.GetRivalPlayerPosition();
		stageController.OnResetTarget();
	}

	public void RivalDebugResetPosition() {
		rivalPlayerController.KickReadyPlayer();
	}
	
	/// <summary>
	/// Toggles the loading UI; it is also passed to the reward video call as its second callback.
	/// </summary>
	public void SetLoading() {
        if (loadingUI.gameObject.activeInHierarchy) {
            loadingUI.SetActive(false);
        } else {
            loadingUI.SetActive(true);
        }
    }

    // Reward AD 시작.
    public void OnClickStageClearBonusCoinReward() {
        // Offers the bonus video only when a network is reachable; confirming the dialog calls
        // StartStageClearBonusCoinReward.
        if ( Application.internetReachability == NetworkReachability.NotReachable ) {
            DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), LocalizationText.GetLocalizeTextByKey("SYSTEM_MSG_UnableConnectNetwork"), DialogController.DialogType.CONFIRM);
            return;
        }

        DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_DialogTitleMessage"), string.Format(LocalizationText.GetLocalizeTextByKey("UI_StageClearBonusCoinDesc"), Common.stageClearBonusCoinReward.FormatComma()), DialogController.DialogType.CONFIRM_CANCEL, StartStageClearBonusCoinReward);
    }

    /// <summary>
    /// Clears the last reward, shows the loading UI and starts the reward video, whose outcome
    /// comes back through OnRewardAdCallback.
    /// </summary>
    public void StartStageClearBonusCoinReward() {
		rewardVideoPrice = 0;
        UnityEngine.Events.UnityAction okayListener = () => {
            loadingUI.SetActive(true);
			isRewardAdsSuccess = false;

            AdMobMediationManager.Instance.ShowRewardBasedVideo(OnRewardAdCallback, SetLoading);
        };
        okayListener();
    }

    // 보상 CallBack 페이지 .
    public void WatchAdForDoubleReward() {
		// A bonus multiplier of N adds (N - 1) times the base reward. With a base of 500 and N =
		// 3, that adds 1000.
		rewardVideoPrice = singleResultController.finalRewardGold * Common.stageClearBonusCoinReward - singleResultController.finalRewardGold;
		Common.mainUserInfo.SetUserGold( rewardVideoPrice, "ShowGoldRewardVideoStage" );

		if ( Common.gamePlayMode == GamePlayMode.Career ) {
			singleResultController.rewardCoinLabel.text = ( singleResultController.finalRewardGold + rewardVideoPrice ).ToString( "#,##0" );
		} else if ( Common.gamePlayMode == GamePlayMode.Single_Mini ) {
			singleResultController.miniRewardCoinLabel.text = ( singleResultController.finalRewardGold + rewardVideoPrice ).ToString( "#,##0" );
		}
	}


	/// <summary>
	/// A reward pays the full bonus (base times multiplier, minus base); a closed video pays
	/// nothing; any other result pays half the bonus using integer division. With a base of 400 and
	/// a multiplier of 2 that is 400 in full or 200 on failure.
	/// </summary>
	public void OnRewardAdCallback( AdMobMediationManager.AdsResult adResult, string msg ) {
		rewardAdsMsg = string.Empty;
        if ( adResult == AdMobMediationManager.AdsResult.Rewarded ) {
            rewardVideoPrice = singleResultController.finalRewardGold * Common.stageClearBonusCoinReward - singleResultController.finalRewardGold;
			isRewardAdsSuccess = true;
            StartCoroutine(AddRewardAds());

        } else if ( adResult == AdMobMediationManager.AdsResult.Closed ) {
			isRewardAdsSuccess = false;
			rewardVideoPrice = 0;
			loadingUI.SetActive(false);
			RewardAdsEndBGMCheck();
			
		} else {
			rewardAdsMsg = msg;
            rewardVideoPrice = singleResultController.finalRewardGold * Common.stageClearBonusCoinReward - singleResultController.finalRewardGold;
			isRewardAdsSuccess = false;
			rewardVideoPrice = rewardVideoPrice / 2;

            StartCoroutine(AddRewardAds());
        }
	}

    /// <summary>
    /// The half-second wait runs before the gold is granted; the shown reward label then becomes
    /// base plus bonus, and a success or failure dialog follows.
    /// </summary>
    public IEnumerator AddRewardAds() {
        yield return new WaitForSeconds(0.5f);

        Common.mainUserInfo.SetUserGold(rewardVideoPrice, "ShowGoldRewardVideoStage");

        if(Common.gamePlayMode == GamePlayMode.Career) {
            singleResultController.rewardCoinLabel.text = (singleResultController.finalRewardGold + rewardVideoPrice).ToString("#,##0");
        } else if(Common.gamePlayMode == GamePlayMode.Single_Mini) {
            singleResultController.miniRewardCoinLabel.text = (singleResultController.finalRewardGold + rewardVideoPrice).ToString("#,##0");
        }

        loadingUI.SetActive(false);

        if (isRewardAdsSuccess) {
            string title = LocalizationText.GetLocalizeTextByKey("UI_AdRewardSuccessTitle");
            DialogController.CreateDialog(title, LocalizationText.GetLocalizeTextByKey("UI_AdRewardSuccessDesc"), DialogController.DialogType.CONFIRM, RewardAdsEndBGMCheck);
        } else {
            DialogController.CreateDialog(LocalizationText.GetLocalizeTextByKey("UI_VideoAdFailTitle"), string.Format(LocalizationText.GetLocalizeTextByKey("UI_VideoAdFailDesc"), rewardVideoPrice.FormatComma()) + "\n\n" + rewardAdsMsg, DialogController.DialogType.CONFIRM, RewardAdsEndBGMCheck);
        }
	}

	/// <summary>
	/// Shows the same reward dialogs as AddRewardAds, with the cloud save result text added to the
	/// message.
	/// </summary>
	public void RewardAdsEndCloudSave( string endCloudSaveResultDesc ) {
		loadingUI.SetActive(false);

		if ( isRewardAdsSuccess ) {
			DialogController.CreateDialog( LocalizationText.GetLocalizeTextByKey( "UI_AdRewardSuccessTitle" ), LocalizationText.GetLocalizeTextByKey( "UI_AdRewardSuccessDesc" ) + " \n" + endCloudSaveResultDesc, DialogController.DialogType.CONFIRM, RewardAdsEndBGMCheck );
		} else {
			DialogController.CreateDialog( LocalizationText.GetLocalizeTextByKey( "UI_VideoAdFailTitle" ), string.Format( LocalizationText.GetLocalizeTextByKey( "UI_VideoAdFailDesc" ), rewardVideoPrice.FormatComma() ) + " \n" + endCloudSaveResultDesc + "\n\n" + rewardAdsMsg, DialogController.DialogType.CONFIRM, RewardAdsEndBGMCheck );
		}
	}

	// Reward AD 끝.

	public void RewardAdsEndBGMCheck() {
    }


	// 보너스 팝업 띄우기
	public void ViewGetBonusAlret( AddEventType bonusType, int value ) {
		// The sprite is picked by the numeric value of bonusType, so only values 0 to 3 have an
		// entry; the count is shown with a sign and separators, so 1500 becomes "+1,500".
		string[] spriteName = new string[] { "coin", "cash", "SoccerBall", "timmerIcon" };

		bonusAlret.transform.Find( "ICON" ).GetComponent<UISprite>().spriteName = spriteName[(int)bonusType];
		bonusAlret.transform.Find( "COUNT" ).GetComponent<UILabel>().text = ( value ).ToString( "+#,##0" );

		UIHelper.ResetForwardTweener(bonusAlret, true);
		bonusAlret.SetActive( true );
	}

	public void ResetBallPosition() {
		playerController.KickReadyPlayer();
	}

	// 피격 체크로 카메라 좌 우로 흔들때.
	public void ShakeCamera() {
		// Sets the shake amount on the camera's CameraController, and OnPauseButton stops it
		// through the ball's StopShakeCamera.
		mainCamera.gameObject.GetComponent<CameraController>().shake = 0.025f;
	}

	// 임시로 현재 스테이지 0번 스코어 획득.
	public void DebugClearStage0() {
		// Sets the score to exactly score0 and opens a clear result directly, without setting
		// isEndGame.
		playerController.currentScore = Common.currentStageData.score0;
		singleResultController.OpenResult( true );
		playerController.kickController.isEnableController = false;
	}

	// 임시로 현재 스테이지 1번 스코어 획득.
	public void DebugClearStage1() {
		playerController.currentScore = Common.currentStageData.score1;
		singleResultController.OpenResult( true );
		playerController.kickController.isEnableController = false;
	}

	// 임시로 현재 스테이지 2번 스코어 획득.
	public void DebugClearStage2() {
		playerController.currentScore = Common.currentStageData.score2;
		singleResultController.OpenResult( true );
		playerController.kickController.isEnableController = false;
	}

	// 배너 변경
	public void DebugChangeBanner() {
		stadiumBannerController.OnChangeBanner();
	}

	// 배너 변경
	public void DebugChangeGoalBanner() {
		stadiumBannerController.OnGoalBanner();
	}

	/// <summary>
	/// Backgrounding the app is ignored while a pause menu, a dialog or a result screen is showing;
	/// otherwise a multi match is forfeited like a network loss, and career or mini play is paused.
	/// </summary>
	private void OnApplicationPause(bool pause) {
		DialogController dialog = GameObject.FindObjectOfType<DialogController>();

		if ( pause ) {
			if ( pauseGameGroup.activeInHierarchy || dialog != null ) {
				return;
			}
		}

		if ( pause ) {
			if ( singleResultController.winResultObject.activeInHierarchy ||
				 singleResultController.loseResultObject.activeInHierarchy ||
				 singleResultController.minigameResult.activeInHierarchy ||
				 multiResultController.gameObject.activeInHierarchy ||
				 multiPreScoreObjectGroup.activeInHierarchy ) {
				return;
			}
		}

		if (pause && Common.gamePlayMode >= GamePlayMode.Multi_0 && Common.gamePlayMode <= GamePlayMode.Multi_4 ) {
			playerController.currentScore = 0;

			if ( rivalPlayerController.currentScore <= 0 ) {
				int[] randomScore = new int[] { 10, 20, 30, 40, 50 };
				rivalPlayerController.currentScore = randomScore[UnityEngine.Random.Range( 0, randomScore.Length )];
			}

			timmerController.currentRemainTime = 0f;
			DialogController.CreateDialog( StringDatabase.GetString( "UI_DialogTitleMessage" ), StringDatabase.GetString( "SYSTEM_MSG_BattleRoomOut" ), DialogController.DialogType.CONFIRM );
		
		} else if (pause) {
			if ( Common.gamePlayMode == GamePlayMode.Career || Common.gamePlayMode == GamePlayMode.Single_Mini ) {
				OnPauseButton();
			}
		}
	}

	/// <summary>
	/// Help content pages; ClickedOpenHelpDialog and ClickedNextHelpButton expect at least two
	/// entries.
	/// </summary>
	public GameObject helpDialog;
	public GameObject[] helpTutoGroups;
	public GameObject nextButton;

	/// <summary>
	/// Opens the help dialog on its first page with the next button shown.
	/// </summary>
	public void ClickedOpenHelpDialog() {
		UIHelper.ResetForwardTweener(helpDialog, true);

		for (int i = 0; i < helpTutoGroups.Length; i++) {
			helpTutoGroups[i].SetActive(false);
        }
		helpTutoGroups[0].SetActive(true);
		nextButton.SetActive(true);
		helpDialog.SetActive(true);
	}

	public void ClickedCloseHelpDialog() {
		helpDialog.SetActive(false);
	}

	/// <summary>
	/// Moves to the second help page and hides the next button, so the help has two pages.
	/// </summary>
	public void ClickedNextHelpButton() {
		for (int i = 0; i < helpTutoGroups.Length; i++) {
			helpTutoGroups[i].SetActive(false);
		}
		nextButton.SetActive(false);
		helpTutoGroups[1].SetActive(true);
	}
}
