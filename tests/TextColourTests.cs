/*
 * Checks TextColour.Colour by enum name and by index: Plum is (0.5, 0.1, 0.4), index 2 is red, and
 * index 11 throws.
 */
using System;
using UnityEngine;
using Xunit;

public class TextColourTests
{
    [Fact]
    public void Colour_ByNameAndByIndex()
    {
        Assert.Equal(new Color(0.5f, 0.1f, 0.4f), TextColour.Colour(TextColour.Colours.Plum));
        Assert.Equal(Color.red, TextColour.Colour(2));
    }

    [Fact]
    public void Colour_IndexPastTheEnd_Throws()
    {
        Assert.Throws<IndexOutOfRangeException>(() => TextColour.Colour(11));
    }
}
