/// <summary>
/// The names are the PlayerPrefs key, the user-data key and the statistic name.
/// </summary>
public enum PlayFabStats
{
    Gamedata,
    Scores
}
