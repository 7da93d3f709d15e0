/*
 * Turns a token and up to four int, bool or string values into a JSON string, and passes such
 * strings to SmartFoxWrapper, either for the server or for one table room. A caller first builds
 * the text with a QueueMessage overload, which picks one of the private payload classes by its
 * argument types. It then hands that text to SendServer or SendTable, as in
 * PipeLine.SendTable(PipeLine.QueueMessage(PipeLine.Tokens.Fold), tableId). No state is kept
 * between calls, and every member that builds or sends is static.
 */
using System;
using JsonFx.Json;

/// <summary>
/// Static consts to make sending data easier
/// it is the only message type sent between the client and server
/// data is sent as a JSON object and deserialised automatically on arrival
/// e.g. from Fold.cs
///  PipeLine.SendTable(PipeLine.QueueMessage(PipeLine.Tokens.Fold), tableId);
/// </summary>
public class PipeLine
{
    /// <summary>
    /// Payload with only a token; the enum is stored as its int value, so Tokens.Fold is written as
    /// 13.
    /// </summary>
    private class QM
    {
        public int token;
        public QM(Tokens t)
        {
            token = (int)t;
        }
    }

    /// <summary>
    /// Payload classes are named after their fields in order: i for int, b for bool, s for string.
    /// Each keeps its values in public fields, and those fields are what the JSON writer puts into
    /// the message.
    /// </summary>
    private class QMi
    {
        public int token;
        public int i1;
        public QMi(Tokens t, int i)
        {
            token = (int)t;
            i1 = i;
        }
    }

    private class QMb
    {
        public int token;
        public bool b1;
        public QMb(Tokens t, bool b)
        {
            token = (int)t;
            b1 = b;
        }
    }

    private class QMs
    {
        public int token;
        public string s1;
        public QMs(Tokens t, string s)
        {
            token = (int)t;
            s1 = s;
        }
    }

    private class QMii
    {
        public int token;
        public int i1;
        public int i2;
        public QMii(Tokens t, int a, int b)
        {
            token = (int)t;
            i1 = a;
            i2 = b;
        }
    }

    private class QMib
    {
        public int token;
        public int i1;
        public bool b1;
        public QMib(Tokens t, int i, bool b)
        {
            token = (int)t;
            i1 = i;
            b1 = b;
        }
    }

    private class QMis
    {
        public int token;
        public int i1;
        public string s1;
        public QMis(Tokens t, int i, string s)
        {
            token = (int)t;
            i1 = i;
            s1 = s;
        }
    }

    private class QMiii
    {
        public int token;
        public int i1;
        public int i2;
        public int i3;

        public QMiii(Tokens t, int a, int b, int c)
        {
            token = (int)t;
            i1 = a;
            i2 = b;
            i3 = c;
        }
    }

    private class QMiib
    {
        public int token;
        public int i1;
        public int i2;
        public bool b1;

        public QMiib(Tokens t, int a, int b, bool c)
        {
            token = (int)t;
            i1 = a;
            i2 = b;
            b1 = c;
        }
    }

    private class QMiis
    {
        public int token;
        public int i1;
        public int i2;
        public string s1;

        public QMiis(Tokens t, int a, int b, string s)
        {
            token = (int)t;
            i1 = a;
            i2 = b;
            s1 = s;
        }
    }

    private class QMibs
    {
        public int token;
        public int i1;
        public bool b1;
        public string s1;

        public QMibs(Tokens t, int i, bool b, string s)
        {
            token = (int)t;
            i1 = i;
            b1 = b;
            s1 = s;
        }
    }


    /// <summary>
    /// Largest payload, with three ints and a string, built only by the five-argument QueueMessage
    /// overload.
    /// </summary>
    private class QMiiis
    {
        public int token;
        public int i1;
        public int i2;
        public int i3;
        public string s1;

        public QMiiis(Tokens t, int a, int b,int c,string d )
        {
            token = (int)t;
            i1 = a;
            i2 = b;
            i3 = c;
            s1 = d;
        }
    }

    /// <summary>
    /// Empty constructor; every building and sending member is static, so callers need no instance.
    /// </summary>
    public PipeLine()
    {

    }

    /// <summary>
    /// Passes text to SmartFoxWrapper.SendXt with the "server" target and no room id; the text is
    /// normally a QueueMessage result.
    /// </summary>
    public static void SendServer(string text)
    {
        SmartFoxWrapper.SendXt("server", text, null, "str");
    }

    /// <summary>
    /// Same as SendServer, but with the "table" target and the room id of the table that should
    /// receive the text.
    /// </summary>
    public static void SendTable(string text, int roomId)
    {
        SmartFoxWrapper.SendXt("table", text, null, "str", roomId);
    }

    public static string QueueMessage(Tokens token, string s)
    {
        return JsonWriter.Serialize(new QMs(token, s));
    }
    public static string QueueMessage(Tokens token, int data)
    {
        return JsonWriter.Serialize(new QMi(token, data));
    }

    /// <summary>
    /// Argument order differs from the overload below, but both fill QMis the same way, so
    /// QueueMessage(t, "a", 5) and QueueMessage(t, 5, "a") give identical JSON.
    /// </summary>
    public static string QueueMessage(Tokens token, string s, int data)
    {
        return JsonWriter.Serialize(new QMis(token, data, s));
    }
    public static string QueueMessage(Tokens token)
    {
        return JsonWriter.Serialize(new QM(token));
    }

    public static string QueueMessage(Tokens token, int data, string s)
    {
        return JsonWriter.Serialize(new QMis(token, data, s));
    }
    public static string QueueMessage(Tokens token, int data, bool b)
    {
        return JsonWriter.Serialize(new QMib(token, data, b));
    }
    /// <summary>
    /// Fields go out as i1, b1 and s1, whatever the argument names.
    /// </summary>
    public static string QueueMessage(Tokens token, int data, bool b, string s)
    {
        return JsonWriter.Serialize(new QMibs(token, data, b, s));
    }

    public static string QueueMessage(Tokens token, bool b)
    {
        return JsonWriter.Serialize(new QMb(token, b));
    }

    /// <summary>
    /// Ints map to i1, i2 and i3 in argument order, so the receiver reads them by position rather
    /// than by meaning.
    /// </summary>
    public static string QueueMessage(Tokens token, int p1, int p2)
    {
        return JsonWriter.Serialize(new QMii(token, p1, p2));
    }

    public static string QueueMessage(Tokens token, int p1, int p2, int p3)
    {
        return JsonWriter.Serialize(new QMiii(token, p1, p2, p3));
    }

    public static string QueueMessage(Tokens token, int p1, int p2, string p3)
    {
        return JsonWriter.Serialize(new QMiis(token, p1, p2, p3));
    }
    public static string QueueMessage(Tokens token, int p1, int p2, bool p3)
    {
        return JsonWriter.Serialize(new QMiib(token, p1, p2, p3));
    }

    public static string QueueMessage(Tokens token, int p1, int p2, int p3, string p4)
    {
        return JsonWriter.Serialize(new QMiiis(token, p1, p2, p3, p4));
    }

    /// <summary>
    /// Wire values come from declaration order, starting at Text = 0 and rising by one, since no
    /// member sets a value. Inserting, removing or reordering members shifts the number of every
    /// later token, so both ends must share the same order.
    /// </summary>
    public enum Tokens {

        Text,
        Button, 
        Card, 
        PlayerChips, 
        BetChips,
        Name,
        SitRequest,
        SeatConfirmed,
        SeatDenied,
        DealerConnected,
        TableReady,
        Action,
        ActionOff,
        Fold,
        Check,
        Call,
        Raise,
        Pot,
        Board,
        CallAmount,
        Reset,
        StandUp,
        SitOut,
        /// <summary>
        /// Set to post blinds as they are confirmed
        /// </summary>
        AutoPostBlinds,
        RequestShowWin,
        RequestShowLose,
        RequestAnte,
        PermissionReceived,
        PlayerGone,
        RequestTableDetails,
        TableDetails,
        AddPlayerRequest,
        Waiting,
        AllTableDetails,
        DeleteTable,
        Cash,
        Started,
        LookAt,
        CardText,
        RequestRefresh,
        TableDeleted,
        BringIn,
        HandOver,
        Reload,
        RequestCash,
        Version,
        ListOfWinners,
        WebServicesUpdate,
        WebServicesFinished,
        TableStarting,
        WebServicesResourceCount,
        IsAdmin,
        XP,
        ErrorMessage,
        CashAdded,
        WebServicesFailed,
        RequestBet,
        RequestDraw,
        BetReceived,
        PeopleInRoom,
        CreateBot,
        DestroyBot,
        FindPeople,
        WaitingForBot,
        BotToBeDeleted,
        UpdateBot,
        /// <summary>
        /// Last token; new tokens added after it leave all existing numbers unchanged.
        /// </summary>
        GetTableContext,
};
}
