/// <summary>
/// Holds seventeen string constants. Eleven names and their values match GPGSIds exactly, and six
/// unlocked_*_league_online entries stand in place of its new_range__ group. Values are unique
/// within this class, but one string can carry different names in the two classes, so a value alone
/// does not show which name it came from.
/// </summary>
public static class GPGSIdss
{
    public const string achievement_unlocked_thunder_league_online = "YOUR_GPGS_ID_16";
    public const string achievement_unlocked_fire_league_online = "YOUR_GPGS_ID_17";
    public const string achievement_soccer_heroes = "YOUR_GPGS_ID_08";
    public const string achievement_the_fun_begins = "YOUR_GPGS_ID_02";
    public const string achievement_best_rookie = "YOUR_GPGS_ID_01";
    public const string achievement_the_god_of_thunder = "YOUR_GPGS_ID_05";
    public const string achievement_unlocked_jungle_league_online = "YOUR_GPGS_ID_18";
    public const string leaderboard_world_ranking__online = "YOUR_GPGS_ID_13";
    /// <summary>
    /// The brazil league entry holds value 19, the only value that GPGSIds does not also use.
    /// </summary>
    public const string achievement_unlocked_brazil_league_online = "YOUR_GPGS_ID_19";
    public const string achievement_you_are_a_star = "YOUR_GPGS_ID_04";
    public const string achievement_goodbye_to_the_jungle = "YOUR_GPGS_ID_07";
    public const string achievement_fireball = "YOUR_GPGS_ID_06";
    public const string achievement_unlocked_star_league_online = "YOUR_GPGS_ID_15";
    public const string achievement_medal_of_honor = "YOUR_GPGS_ID_03";
    public const string achievement_unlocked_medal_league_online = "YOUR_GPGS_ID_14";
    public const string leaderboard_world_ranking = "YOUR_GPGS_ID_10";
    public const string achievement_investor = "YOUR_GPGS_ID_09";
}
