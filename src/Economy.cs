using UnityEngine;

/// <summary>
/// The player's coins, kept in PlayerPrefs.
/// </summary>
public static class Economy
{
    public static int money
    {
        get
        {
            return PlayerPrefs.GetInt("money", 0);
        }
        set
        {
            PlayerPrefs.SetInt("money", value);
            PlayerPrefs.Save();
        }
    }
}
