public class AchievementData
{
    public string name = string.Empty;          // 실적 이름
    public int index = 0;                       // 실적 인덱스
    public int completeValue = 0;               // 완료에 필요한 입력 값
    /// <summary>
    /// Size is the default type until the data sets a real one.
    /// </summary>
    public SocialAchievementType type = SocialAchievementType.Size;     // 실적 데이터 타입
    public string socialId = string.Empty;      // 소셜 플랫폼 전용 id
    public string iosCode = string.Empty;       // iOS 실적 코드
    public string aosCode = string.Empty;       // 안드로이드 실적 코드
}
