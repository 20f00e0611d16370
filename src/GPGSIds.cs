/// <summary>
/// Holds sixteen string constants named after achievements and leaderboards, each with its own
/// value. As C# constants, they are copied into the code that reads them, so a changed value takes
/// effect there only after that code is rebuilt.
/// </summary>
public static class GPGSIds
{
    /// <summary>
    /// The five new_range__ entries take the values numbered 14 through 18, which GPGSIdss gives to
    /// league names instead.
    /// </summary>
    public const string achievement_new_range__senior = "YOUR_GPGS_ID_17";
    public const string achievement_soccer_heroes = "YOUR_GPGS_ID_08";
    public const string achievement_the_fun_begins = "YOUR_GPGS_ID_02";
    public const string achievement_best_rookie = "YOUR_GPGS_ID_01";
    public const string achievement_the_god_of_thunder = "YOUR_GPGS_ID_05";
    public const string achievement_new_range__junior = "YOUR_GPGS_ID_15";
    public const string achievement_new_range__professional = "YOUR_GPGS_ID_16";
    public const string achievement_new_range__amateur = "YOUR_GPGS_ID_14";
    public const string leaderboard_world_ranking__online = "YOUR_GPGS_ID_13";
    public const string achievement_you_are_a_star = "YOUR_GPGS_ID_04";
    public const string achievement_new_range__legend = "YOUR_GPGS_ID_18";
    public const string achievement_goodbye_to_the_jungle = "YOUR_GPGS_ID_07";
    public const string achievement_fireball = "YOUR_GPGS_ID_06";
    public const string achievement_medal_of_honor = "YOUR_GPGS_ID_03";
    public const string leaderboard_world_ranking = "YOUR_GPGS_ID_10";
    public const string achievement_investor = "YOUR_GPGS_ID_09";
}
