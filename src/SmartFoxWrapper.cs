using System.Collections;
using SmartFoxClientAPI;

/// <summary>
/// Holds the game's one SmartFoxClient; PipeLine sends its messages through it.
/// </summary>
public class SmartFoxWrapper
{
    private static SmartFoxClient m_Client = new SmartFoxClient();

    /// <summary>
    /// Connects to the server that the ServerInfo names.
    /// </summary>
    public static void Connect(ServerInfo lServer)
    {
        m_Client.Connect(lServer.Domain, lServer.Port);
    }

    /// <summary>
    /// Sends an extension message; roomId -1 when it belongs to no room.
    /// </summary>
    public static void SendXt(string lXtName, string lCmd, ICollection lData, string lType, int lRoomId = -1)
    {
        m_Client.SendXtMessage(lXtName, lCmd, lData, lType, lRoomId);
    }
}
