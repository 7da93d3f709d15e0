/*
 * Maps a named colour, or its number, to a Unity Color by indexing a fixed table.
 */
using UnityEngine;

public class TextColour
{
    public enum Colours {
        Black,
        White,
        Red,
        Green,
        Blue,
        Cyan,
        Magenta,
        Yellow,
        Plum,
        CadetBlue,
        Chocolate
    };

    /// <summary>
    /// Entry order must match Colours, since the enum's int value is the index; Plum, the ninth
    /// member with value 8, picks new Color(0.5f,0.1f,0.4f).
    /// </summary>
    static Color[] colours = {
                            Color.black,        //Black
                            Color.white,        //White
                            Color.red,          //Red
                            Color.green,        //Green
                            Color.blue,         //Blue
                            Color.cyan,         //Cyan
                            Color.magenta,      //Magenta
                            Color.yellow,       //Yellow
                            new Color(0.5f,0.1f,0.4f),  //Plum
                            new Color(0.5f,0.6f,0.9f),  //Cadet Blue
                            new Color(1f,0.7f,0f)       // Chocolate
                        };

    public static Color Colour(Colours col) {
        return Colour((int)col);
    }

	/// <summary>
	/// Only 0 to 10 are valid; any other number throws IndexOutOfRangeException.
	/// </summary>
	public static Color Colour(int col) {
        return colours[col];
    }

	public TextColour () {


	}
}
