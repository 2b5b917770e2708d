// The game's own plain data classes.

public class JsonPacketBase
{
    public string header;
}

public class LevelData
{
    public int level;
    public int exp;
}

public class LeaderboardData
{
    public int index;
    public string name;
    public string iosCode;
    public string aosCode;
}

/// <summary>
/// The class has no members, so instances carry no data.
/// </summary>
public class CrossMainBannerData
{
}
