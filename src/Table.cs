using SmartFoxClientAPI.Data;
using UnityEngine;
using System;

/// <summary>
/// Instances of this class represent a poker Table.
/// All are the dirty variables on the server that are
/// later sent to the client as messages EXCEPT for SceneGameObject
/// This is a gameObject in the client that represents the table
/// on the server its just set to the default poker scene.
/// </summary>
public class Table : System.Object
{

    public enum LimitTypes
    {
        NO_LIMIT,
        FIXED_LIMIT,
        POT_LIMIT
    }

    public enum TableTypes
    {
        CASH_TABLE,
        SINGLE_TABLE_TOURNAMENT,
        MULTIPLE_TABLE_TOURNAMENT
    }

    public enum BlindsIncrementTypes
    {
        TIME,
        HANDS,
        NEVER
    }

    public enum GameTypes
    {
        TEXAS_HOLD_EM,
        OMAHA,
        FIVE_CARD_STUD,
        SEVEN_CARD_STUD
    }

    private LimitTypes _limitType;
    private TableTypes _tableType;
    private BlindsIncrementTypes _blindsUpType;
    private GameTypes _gameType;
    private bool _hiLo;

    /// <summary>
    /// Ante is never set directly by callers of BigBlind; it is recomputed there from BigBlind,
    /// AntePercent and AnteStart.
    /// </summary>
    private int _ante;
    private int _seats;
    private int _seated;
    private int _bigBlind;
    private string _name;
    private string _passWord;
    private int _timeToStart;
    private int _responseTime;
    private int _anteTime;

    /// <summary>
    /// How many chips does each player start with
    /// </summary>
    private int _startingChips;

    /// <summary>
    /// Starts at 0 and increases by 1 on each blinds up
    /// </summary>
    private int _blindsUpCount;
    private int _roomId;

    /// <summary>
    /// The userId of the connected dealerbot
    /// </summary>
    private int _dealerId;

    /// <summary>
    /// At what level do the blinds start to ante
    /// </summary>
    private int _anteStart;

    /// <summary>
    /// Percent of the big blind used as the ante; integer division truncates, so small blinds can
    /// give an ante of 0.
    /// </summary>
    private int _antePercent;

    /// <summary>
    /// Array of the winner percentages.
    /// This array is checked for its length to determine the number of winners
    /// then each element informs how much of the pot to award
    /// </summary>
    private int[] _winnerPercentages;

    private int _minBuyIn;
    private int _maxBuyIn;
    private bool _started;
    private int _buttonLocation;

    /// <summary>
    /// Instance of the smartfox room in the back end
    /// </summary>
    private Room _room;

    /// <summary>
    /// The scene to use as the table skin.
    /// </summary>
    private string _scene;

    private int _minXPLevel;

    /// <summary>
    /// Which model to display as the poker table e.g. Round, Oval 3D
    /// </summary>
    private string _tableModel;

    /// <summary>
    /// File to use for the card backs
    /// </summary>
    private string _deck;

    /// <summary>
    /// How many bots to add to the table
    /// </summary>
    private int _numberOfBots;

    /// <summary>
    /// Set by the client. Lets us instantiate a given scene.
    /// It is always the default poker scene and the utility that instantiates it
    /// is overrideable if the scene has special needs.
    /// </summary>
    public GameObject SceneGameObject;

    public Table()
    {

    }

    /// <summary>
    /// Ante is either 0 or _antePercent percent of the _bigBlind
    /// This is set whenever the big blind is updated.
    /// </summary>
    private void setAnte()
    {
        // For example BigBlind 200, AntePercent 10 gives 20; with AnteStart 25 the ante is 0, with
        // AnteStart 20 it is 20.
        if (_anteStart <= ((long)_bigBlind * _antePercent) / 100)
            _ante = (int)(((long)_bigBlind * _antePercent) / 100);
        else
            _ante = 0;

    }

    /// <summary>
    /// The smartfox room in the back end
    /// </summary>
    public Room Room
    {
        set
        {
            _room = value;
        }

        get
        {
            return _room;
        }
    }

    public GameTypes GameType
    {
        set
        {
            _gameType = value;
        }
        get
        {
            return _gameType;
        }
    }

    public BlindsIncrementTypes BlindsUpType
    {
        set
        {
            _blindsUpType = value;
        }
        get
        {
            return _blindsUpType;
        }
    }

    public LimitTypes LimitType
    {
        set
        {
            _limitType = value;
        }
        get
        {
            return _limitType;
        }
    }
    public bool HiLo
    {
        set
        {
            _hiLo = value;
        }
        get
        {
            return _hiLo;
        }
    }

    public TableTypes TableType
    {
        set
        {
            _tableType = value;
        }
        get
        {
            return _tableType;
        }
    }

    public int NumSeats
    {
        set
        {
            _seats = value;
        }
        get
        {
            return _seats;
        }
    }

    /// <summary>
    /// Setting this also rewrites Ante, replacing any value set through the Ante property.
    /// </summary>
    public int BigBlind
    {
        set
        {
            _bigBlind = value;
            setAnte();
        }
        get
        {
            return _bigBlind;
        }
    }

    public int TimeToStart
    {
        set
        {
            _timeToStart = value;
        }
        get
        {
            return _timeToStart;
        }
    }

    public int ResponseTime
    {
        set
        {
            _responseTime = value;
        }
        get
        {
            return _responseTime;
        }
    }

    public int AnteTime
    {
        set
        {
            _anteTime = value;
        }
        get
        {
            return _anteTime;
        }
    }

    public int RoomId
    {
        get
        {
            return _roomId;
        }
        set
        {
            _roomId = value;
        }
    }

    public int DealerId
    {
        get
        {
            return _dealerId;
        }
        set
        {
            _dealerId = value;
        }
    }

    public string Name
    {
        set
        {
            _name = value;
        }
        get
        {
            return _name;
        }
    }

    public string PassWord
    {
        set
        {
            _passWord = value;
        }
        get
        {
            return _passWord;
        }
    }

    public int BlindsUpCount
    {
        set
        {
            _blindsUpCount = value;
        }
        get
        {
            return _blindsUpCount;
        }
    }

    public int MinBuyIn
    {
        set
        {
            _minBuyIn = value;
        }
        get
        {
            return _minBuyIn;
        }
    }

    public int MaxBuyIn
    {
        set
        {
            _maxBuyIn = value;
        }
        get
        {
            return _maxBuyIn;
        }
    }

    public int StartingChips
    {
        set
        {
            _startingChips = value;
        }
        get
        {
            return _startingChips;
        }
    }

    public int Seated
    {
        set
        {
            _seated = value;
        }
        get
        {
            return _seated;
        }
    }

    public int AnteStart
    {
        set
        {
            _anteStart = value;
        }
        get
        {
            return _anteStart;
        }
    }

    public int AntePercent
    {
        set
        {
            _antePercent = value;
        }
        get
        {
            return _antePercent;
        }
    }

    /// <summary>
    /// A value set here is overwritten the next time BigBlind is set.
    /// </summary>
    public int Ante
    {
        set
        {
            _ante = value;
        }
        get
        {
            return _ante;
        }
    }

    /// <summary>
    /// The length sets the number of winners, so null or empty gives none to award.
    /// </summary>
    public int[] WinnerPercentages
    {
        set
        {
            _winnerPercentages = value;
        }
        get
        {
            return _winnerPercentages;
        }
    }

    /// <summary>
    /// Lower-case name kept as is; callers depend on it.
    /// </summary>
    public bool started
    {
        set
        {
            _started = value;
        }
        get
        {
            return _started;
        }
    }

    public int ButtonLocation
    {
        set
        {
            _buttonLocation = value;
        }
        get
        {
            return _buttonLocation;
        }
    }

    public string Scene
    {
        set
        {
            _scene = value;
        }
        get
        {
            return _scene;
        }
    }

    public int MinXPLevel
    {
        set
        {
            _minXPLevel = value;
        }
        get
        {
            return _minXPLevel;
        }
    }

    public string TableModel
{
        set
        {
            _tableModel = value;
        }
        get
        {
            return _tableModel;
        }
    }

    public string Deck
    {
        set
        {
            _deck = value;
        }
        get
        {
            return _deck;
        }
    }

    public int NumberOfBots
    {
        set
        {
            _numberOfBots = value;
        }
        get
        {
            return _numberOfBots;
        }
    }
}
