/// <summary>
/// Holds string constants for achievement and leaderboard identifiers, so other code refers to them
/// by member name.
/// </summary>
public static class GPGSIds
{
    public const string achievement__5 = "ACHIEVEMENT_5_ID";
    public const string leaderboard_ranking = "LEADERBOARD_RANKING_ID";
    public const string achievement__1 = "ACHIEVEMENT_1_ID";
    public const string achievement_2 = "ACHIEVEMENT_2_ID";
    public const string achievement__3 = "ACHIEVEMENT_3_ID";
    public const string achievement__4 = "ACHIEVEMENT_4_ID";
}
