/*
 * Drives the in-game top bar: stage info with a score gauge and three star thresholds, the
 * mini-game score, a ball-speed badge and two-player scores. OnEnable and Initialize both choose
 * which info group is visible from Common.gamePlayMode. Initialize must run before SetScore in
 * single-stage mode, because SetScore divides by the stored stage's score2. SetScore only sets a
 * target width, and Update eases the gauge sprite toward it every frame.
 */
using UnityEngine;
using Assets.Scripts.Util;

public class CareerTopInfoController : MonoBehaviour
{
	private StageData stageData = null;

	public GameObject singleStageInfoGroup = null;
	public GameObject minigameInfoGroup = null;
	public GameObject multiGameInfoGroup = null;
	public GameObject ballSpeedInfoGroup = null;

	public UILabel stageLabel = null;
	public UILabel remainBallLabel = null;
	public UILabel miniScoreLabel = null;

	public GameObject[] scoreGageObjs;
	public UISprite scoreGage = null;

	public UITexture[] playerIcons = null;
	public UITexture[] playerFlagIcons = null;
	public UILabel[] playerNameLabels = null;
	public UILabel[] playerScoreLabels = null;

	/// <summary>
	/// Target gauge width, from 0 up to 2050. SetScore writes it and Update approaches it.
	/// </summary>
	private int currentGageWidth = 0;
	/// <summary>
	/// Running total used only by OnDebug.
	/// </summary>
	private int score = 0;

	void OnEnable()
	{
		singleStageInfoGroup.SetActive(Common.gamePlayMode == GamePlayMode.Single_Stage);
		minigameInfoGroup.SetActive(Common.gamePlayMode == GamePlayMode.Single_Mini);
		multiGameInfoGroup.SetActive(Common.gamePlayMode >= GamePlayMode.Multi_Mode_01 && Common.gamePlayMode <= GamePlayMode.Multi_Mode_06);
		ballSpeedInfoGroup.SetActive(false);
	}

	void OnDisable()
	{
		singleStageInfoGroup.SetActive(false);
		minigameInfoGroup.SetActive(false);
		multiGameInfoGroup.SetActive(false);
		ballSpeedInfoGroup.SetActive(false);
	}

    public void Initialize(StageData stageData)
    {
		this.stageData = stageData;

		//using level text
		if ((stageData.index % Common.maxStageCountPerGroup + 1) == Common.maxStageCountPerGroup)
		{
			stageLabel.text = "FINAL";
		}
		else
		{
			stageLabel.text = (stageData.index + 1).ToString();
		}

        remainBallLabel.text = stageData.limitBall.ToString();

		scoreGageObjs[0].transform.Find("Score").GetComponent<UILabel>().text = stageData.score0.ToString("#,##0");
		scoreGageObjs[1].transform.Find("Score").GetComponent<UILabel>().text = stageData.score1.ToString("#,##0");
		scoreGageObjs[2].transform.Find("Score").GetComponent<UILabel>().text = stageData.score2.ToString("#,##0");

		float positionWeight = 0.0f;

		// Markers are placed along a 2050-unit bar with score2 as its full length. For example,
		// score0 = 500 and score2 = 2000 give x = 512.5. The third marker always sits at the end.
		positionWeight = ((float)stageData.score0 / (float)stageData.score2) * 2050.0f;
		scoreGageObjs[0].transform.localPosition = new Vector3(positionWeight, 0, 0);
		positionWeight = ((float)stageData.score1 / (float)stageData.score2) * 2050.0f;
		scoreGageObjs[1].transform.localPosition = new Vector3(positionWeight, 0, 0);
		scoreGageObjs[2].transform.localPosition = new Vector3(2050.0f, 0, 0);

		// Sets the gauge target back to zero before the stars are greyed below.
		SetScore(0);

		// Greys every star under each threshold marker, so a new stage starts with none lit.
		for (int i = 0; i < scoreGageObjs.Length; ++i)
		{
			UISprite[] stars = scoreGageObjs[i].transform.Find("Stars").GetComponentsInChildren<UISprite>();
			foreach (UISprite star in stars)
			{
				star.spriteName = "star_gray";
			}
		}

		miniScoreLabel.text = (0).ToString();

		singleStageInfoGroup.SetActive(Common.gamePlayMode == GamePlayMode.Single_Stage);
		minigameInfoGroup.SetActive(Common.gamePlayMode == GamePlayMode.Single_Mini);
		multiGameInfoGroup.SetActive(Common.gamePlayMode >= GamePlayMode.Multi_Mode_01 && Common.gamePlayMode <= GamePlayMode.Multi_Mode_06);

		// In multiplayer modes slot 0 is the main user and slot 1 the rival. Flags are loaded by
		// country code and both scores start at "0".
		if (Common.gamePlayMode >= GamePlayMode.Multi_Mode_01 && Common.gamePlayMode <= GamePlayMode.Multi_Mode_06)
		{
			playerIcons[0].mainTexture = NetworkManager.Instance.mainUserIcon;
			playerIcons[1].mainTexture = NetworkManager.Instance.rivalUserIcon;
			playerNameLabels[0].text = Common.mainUserInfo.userUUID;
			playerFlagIcons[0].mainTexture = Common.ResourceLoad("Graphics/Texture/WorldFlags/" + CountryCodeDatabase.GetNationalFlagName(Common.mainUserInfo.countryCode), FileType.prefab) as Texture;
			playerScoreLabels[0].text = "0";

			playerNameLabels[1].text = Common.rivalUserInfo.userUUID;
			playerFlagIcons[1].mainTexture = Common.ResourceLoad("Graphics/Texture/WorldFlags/" + CountryCodeDatabase.GetNationalFlagName(Common.rivalUserInfo.countryCode), FileType.prefab) as Texture;
			playerScoreLabels[1].text = "0";
		}
	}

	/// <summary>
	/// Lights every star under the given marker. Stars that are already lit are skipped, so each
	/// tween restarts only when its star first turns on, not on every later SetScore.
	/// </summary>
	private void OnStars(GameObject starGageObj)
	{
		UISprite[] stars = starGageObj.transform.Find("Stars").GetComponentsInChildren<UISprite>();
		for (int currentStar = 0; currentStar < stars.Length; ++currentStar)
		{
			if (stars[currentStar].spriteName != "star")
			{
				stars[currentStar].spriteName = "star";
				FMUtil.ResetTweener(stars[currentStar].gameObject, 0.0f);
			}
		}
	}

	public void SetScore(int score)
	{
		if (Common.gamePlayMode == GamePlayMode.Single_Stage)
		{
			// For example, score 1000 with score2 = 2000 gives a width of 1025. The width is
			// capped at 2050 once the score passes score2.
			currentGageWidth = (int)(((float)score / (float)stageData.score2) * 2050.0f);
			if (currentGageWidth >= 2050)
			{
				currentGageWidth = 2050;
			}

			// Each threshold is checked on every call. OnStars makes repeated hits harmless.
			if (score >= stageData.score0)
			{
				OnStars(scoreGageObjs[0]);
			}

			if (score >= stageData.score1)
			{
				OnStars(scoreGageObjs[1]);
			}

			if (score >= stageData.score2)
			{
				OnStars(scoreGageObjs[2]);
			}

			// The first positive single-stage score sets the achievement flag once and reports it
			// to the social manager.
			if (!Common.mainUserInfo.achievementFirstScore && score > 0)
			{
				Common.mainUserInfo.achievementFirstScore = true;
				SocialManager.Instance.UpdateAchievementDatas(SocialAchievementType.FirstScore);
			}
		}
		else if (Common.gamePlayMode == GamePlayMode.Single_Mini)
		{
			miniScoreLabel.text = score.ToString("#,##0");
		}
	}

	public void ShowBallSpeed(int ballSpeed)
	{
		// The background colour blends between two fixed colours over speeds 50 to 120. Speed 85
		// gives t = 0.5. Color.Lerp clamps t, so speeds outside that range use the end colours.
		ballSpeedInfoGroup.transform.Find("BG").GetComponent<UISprite>().color = Color.Lerp(NGUIMath.HexToColor(0x00C0FFB4u), NGUIMath.HexToColor(0xFF005AB4u), (ballSpeed - 50) / 70.0f);
		ballSpeedInfoGroup.transform.Find("BallSpeedLabel").GetComponent<UILabel>().text = ballSpeed.ToString();
		ballSpeedInfoGroup.SetActive(true);
	}

	public void SetScoreMulti(int score, bool isMainPlayer = true)
	{
		// Slot 0 is the main player and slot 1 the rival. The label's forward tween is restarted
		// on each update.
		playerScoreLabels[isMainPlayer ? 0 : 1].text = score.ToString("#,##0");
		UIHelper.ResetForwardTweener(playerScoreLabels[isMainPlayer ? 0 : 1].gameObject);
	}

    public void SetRemainBallCount(int remainBallCount)
    {
        remainBallLabel.text = remainBallCount.ToString();
    }

    void Update()
	{
		// Covers a fraction deltaTime * 20 of the remaining gap each frame, about a third at 60
		// fps. The int cast drops the fractional part.
		scoreGage.width = (int)Mathf.Lerp(scoreGage.width, currentGageWidth, Time.deltaTime * 20.0f);
    }

	public void OnDebug()
	{
		// Debug hook that adds 5 per call and feeds the total to SetScore.
		score += 5;
		SetScore(score);
	}
}
