using UnityEngine;

/// <summary>
/// The game's debug log; writes through Debug.Log.
/// </summary>
public class DebugVU
{
    public static void Log(string lString)
    {
        Debug.Log(lString);
    }
}
