/// <summary>
/// Play modes; None is the value of an unset GameMode field.
/// </summary>
public enum GameMode
{
    None,
    Online,
    LiveMode,
    SnapMode
}
