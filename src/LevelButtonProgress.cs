/// <summary>
/// Saved in PlayerPrefs as 0 locked, 1 unlocked and 2 completed.
/// </summary>
public enum LevelButtonProgress
{
    locked, unlocked, completed
}
