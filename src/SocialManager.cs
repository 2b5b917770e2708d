/*
 * Bridges local game progress to the mobile game-service plugin through a lazily created singleton
 * that persists across scenes. Initialize must run first: it registers achievements and
 * leaderboards from the game database with the plugin settings and builds the name-keyed
 * achievement table. When the plugin reports achievement info loaded, completion flags are synced
 * once from the service. After that, UpdateAchievementDatas and UpdateLeaderBoard compare the main
 * user's stats with targets and push unlocks or scores, but only while the service is connected.
 */
using UnityEngine;
using System.Collections.Generic;

public class SocialManager : MonoBehaviour
{
	static SocialManager _instance;
	public static SocialManager Instance
	{
		get {
			// Creates the host object on first access; AddComponent runs Awake at once, so the
			// achievement-info handler is subscribed by the time Instance returns.
			if( _instance == null )
			{
				GameObject go = new GameObject( "SocialManager" );
				_instance = go.AddComponent<SocialManager>();
				DontDestroyOnLoad( go );
			}

			return _instance;
		}
	}

	/// <summary>
	/// Filled by Initialize from the first two leaderboard entries; with fewer entries they keep
	/// their initial value.
	/// </summary>
	string LEADERBOARD_NAME_1 = string.Empty;
	string LEADERBOARD_NAME_2 = string.Empty;
	
	// 초기화
	void Awake()
	{
		UM_GameServiceManager.ActionAchievementsInfoLoaded		+= ActionLoadAchievementsInfo;
	}

	public bool isAchievemnetSync;

	#region Achievement

	/// <summary>
	/// Pairs one achievement's service ids with its target value and a local completion flag.
	/// </summary>
	public class SocialAchievementData
	{
		/// <summary>
		/// The default Size matches no case in UpdateDataValue, so an entry left at it never
		/// completes.
		/// </summary>
		public SocialAchievementType achievementType = SocialAchievementType.Size;
		public string achievementId;
		public string iOSId;
        public string androidId;
		public int completeValue;
		
		public bool isComplete;

        public SocialAchievementData(SocialAchievementType achievementType, string achievementId, string iOSId, string androidId, int completeValue)
        {
            this.achievementType = achievementType;
            this.achievementId = achievementId;
            this.iOSId = iOSId;
            this.androidId = androidId;
            this.completeValue = completeValue;
        }

		/// <summary>
		/// Returns at once once complete, so each instance asks the service to unlock its
		/// achievement only once.
		/// </summary>
		public void UpdateDataValue( UserInfo userInfo )
		{
			if( isComplete ) return;
			
			bool complete = false;
			
			switch( achievementType )
			{
				case SocialAchievementType.StageStar :
                    int stars = 0;
                    // Reads Common.mainUserInfo rather than the userInfo argument, adding only
                    // positive entries: stars 3, 0, -1, 2 give 5, which meets a completeValue of
                    // 5.
                    for (int starIndex = 0; starIndex < Common.mainUserInfo.stageStars.Length; starIndex++)
                    {
                        if (Common.mainUserInfo.stageStars[starIndex] > 0) stars += Common.mainUserInfo.stageStars[starIndex];
                    }
					if( stars >= completeValue ) complete = true;
					break;
				case SocialAchievementType.StageClear :
					if( userInfo.currentStageIndex >= completeValue ) complete = true;
					break;
				case SocialAchievementType.EasyMultiWin :
					if( userInfo.multiEasyWinCount >= completeValue ) complete = true;
					break;
				case SocialAchievementType.NormalMultiWin :
					if( userInfo.multiNormalWinCount >= completeValue ) complete = true;
					break;
				case SocialAchievementType.HardMultiWin :
					if( userInfo.multiHardWinCount >= completeValue ) complete = true;
					break;
				case SocialAchievementType.CrazyMultiWin :
					if( userInfo.multiCrazyWinCount >= completeValue ) complete = true;
					break;
				case SocialAchievementType.HellMultiWin :
					if( userInfo.multiHellWinCount >= completeValue ) complete = true;
					break;
				case SocialAchievementType.FirstScore :
					if( userInfo.achievementFirstScore ) complete = true;
					break;
				case SocialAchievementType.FirstMiss :
					if( userInfo.achievementFirstMiss ) complete = true;
					break;
			}
			
			if( complete ) 
			{
				this.isComplete = true;
                SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement(achievementId);
			}
		}
	}
	
	Dictionary<string, SocialAchievementData> socialAchievementDatas;
	
	/// <summary>
	/// Must run before any achievement update or the info-loaded callback, since both read
	/// socialAchievementDatas; Dictionary.Add throws on a duplicate achievement name.
	/// </summary>
	public void Initialize()
	{
		// Clearing first keeps repeated calls from registering the same entries twice.
		UltimateMobileSettings.Instance.Achievements.Clear();
		socialAchievementDatas = new Dictionary<string, SocialAchievementData>();
		// 업적 초기화
		foreach( AchievementData achData in GameDataBase.GetInstance().achievementDatase )
		{
			socialAchievementDatas.Add( achData.name, new SocialAchievementData( achData.type, achData.socialId, achData.iosCode, achData.aosCode ,achData.completeValue ) );
		}

		foreach (SocialAchievementData socialAchievementData in socialAchievementDatas.Values)
		{
			UM_Achievement achievement = new UM_Achievement();
			achievement.id = socialAchievementData.achievementId;
			achievement.IOSId = socialAchievementData.iOSId;
            achievement.AndroidId = socialAchievementData.androidId;
			UltimateMobileSettings.Instance.AddAchievement( achievement );
		}

		// LeaderBoard 초기화
		UltimateMobileSettings.Instance.Leaderboards.Clear();

		int index = 0;
		foreach( LeaderboardData leaderboardData in GameDataBase.GetInstance().leaderboardDatase )
		{
			UM_Leaderboard leaderboard = new UM_Leaderboard();
			leaderboard.id = leaderboardData.name;
			leaderboard.IOSId = leaderboardData.iosCode;
			leaderboard.AndroidId = leaderboardData.aosCode;
			
			UltimateMobileSettings.Instance.AddLeaderboard( leaderboard );
		
			// Only the first two database entries get a name here; UpdateLeaderBoard submits only
			// to these two.
			if( index == 0 )
				LEADERBOARD_NAME_1 = leaderboardData.name;
			else if( index == 1 )
				LEADERBOARD_NAME_2 = leaderboardData.name;
			
			index++;
		}


	}

	/// <summary>
	/// Runs when the plugin reports achievement info loaded; failed results leave the flags
	/// untouched.
	/// </summary>
	private void ActionLoadAchievementsInfo(UM_Result result)
	{
		if( result.IsSucceeded && !isAchievemnetSync )
		{	
			foreach( SocialAchievementData achData in socialAchievementDatas.Values )
			{
				// An achievement counts as already done when its progress in steps is exactly 1,
				// which stops UpdateDataValue from unlocking it again.
				achData.isComplete = SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.GetAchievementProgressInSteps(achData.achievementId) == 1;
			}

			// Set so that later loads do not overwrite flags UpdateDataValue may already have set.
			isAchievemnetSync = true;
		}
	}

	public void UpdateAchievementDatas( SocialAchievementType socialAchievementType = SocialAchievementType.Size )
	{
        // Calls made while disconnected are dropped, not queued; progress is re-evaluated only on
        // a later call.
        if (SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ConnectionSate != UM_ConnectionState.CONNECTED) return;

        UserInfo userInfo = Common.mainUserInfo;
        if (userInfo == null) return;

        // Size acts as "every type"; any other value updates only entries of that type.
        if ( socialAchievementType == SocialAchievementType.Size )
        {
            foreach (SocialAchievementData socialAchievementData in socialAchievementDatas.Values)
            {
                socialAchievementData.UpdateDataValue(userInfo);
            }
        }
        else
        {
            foreach (SocialAchievementData socialAchievementData in socialAchievementDatas.Values)
            {
                if ( socialAchievementType == socialAchievementData.achievementType )
                    socialAchievementData.UpdateDataValue(userInfo);
            }
        }
	}
	#endregion


	#region LeaderBoard
	public void UpdateLeaderBoard( GamePlayMode gamePlayMode )
	{
        if (SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ConnectionSate != UM_ConnectionState.CONNECTED) return;

		// Single play submits the positive star total to the first leaderboard. Multi_0 submits
		// the sum of all five difficulty win counts to the second, so wins of 2, 1, 0, 0, 3 post
		// 6. Other modes submit nothing.
		if( gamePlayMode == GamePlayMode.SinglePlay )
		{
            int result = 0;
            for (int starIndex = 0; starIndex < Common.mainUserInfo.stageStars.Length; starIndex++)
            {
                if (Common.mainUserInfo.stageStars[starIndex] > 0)
                    result+= Common.mainUserInfo.stageStars[starIndex];
            }
			SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.SubmitScore(LEADERBOARD_NAME_1, result);
		}
		else if( gamePlayMode == GamePlayMode.Multi_0 )
		{
            int result = 0;
            result += Common.mainUserInfo.multiEasyWinCount;
            result += Common.mainUserInfo.multiNormalWinCount;
            result += Common.mainUserInfo.multiHardWinCount;
            result += Common.mainUserInfo.multiCrazyWinCount;
            result += Common.mainUserInfo.multiHellWinCount;

			SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.SubmitScore(LEADERBOARD_NAME_2, result);
		}
        
	}
	#endregion
}
