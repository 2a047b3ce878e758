/// <summary>
/// The two game modes, each with its own buttons and levels.
/// </summary>
public enum LevelType
{
    parkour, killer
}
