/*
 * Checks JsonPacker's round trip. convertToJson turns an object into a dictionary of its fields
 * plus a "type" entry holding the class name; nested objects become dictionaries of their own, and
 * arrays become object arrays. convertFromJson rebuilds the object and throws when a type entry
 * does not match. Before each test, the constructor hands this test assembly to init.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class PackedPlayer
{
    public int Chips;
    public bool SittingOut;
}

public class PackedSeat
{
    public int Number;
    public string Name;
    public PackedPlayer Player;
}

public class JsonPackerTests
{
    public JsonPackerTests()
    {
        // Called before any conversion, with the assembly that holds the packed classes.
        JsonPacker.init(typeof(PackedSeat).Assembly);
    }

    [Fact]
    public void ConvertFromJson_RestoresWhatConvertToJsonPacked_NestedObjectIncluded()
    {
        PackedSeat seat = new PackedSeat { Number = 3, Name = "Ann", Player = new PackedPlayer { Chips = 1500, SittingOut = true } };

        Dictionary<string, object> json = (Dictionary<string, object>)JsonPacker.convertToJson(seat);
        PackedSeat unpacked = (PackedSeat)JsonPacker.convertFromJson(json, typeof(PackedSeat));

        Assert.Equal("PackedSeat", json["type"]);
        Assert.Equal(3, unpacked.Number);
        Assert.Equal("Ann", unpacked.Name);
        Assert.Equal(1500, unpacked.Player.Chips);
        Assert.True(unpacked.Player.SittingOut);
    }

    [Fact]
    public void ConvertToJson_PacksEachObjectOfAnArray()
    {
        object[] packed = (object[])JsonPacker.convertToJson(new[] { new PackedPlayer { Chips = 1 }, new PackedPlayer { Chips = 2 } });

        // Packed field values are strings, so the int 2 comes back as "2".
        Assert.Equal("2", ((Dictionary<string, object>)packed[1])["Chips"]);
        Assert.Equal("PackedPlayer", ((Dictionary<string, object>)packed[1])["type"]);
    }

    [Fact]
    public void ConvertFromJson_RefusesTheWrongType()
    {
        Dictionary<string, object> player = (Dictionary<string, object>)JsonPacker.convertToJson(new PackedPlayer());
        Dictionary<string, object> seat = (Dictionary<string, object>)JsonPacker.convertToJson(new PackedSeat { Player = new PackedPlayer() });
        // The outer type entry is still right; only the nested Player now carries the wrong type.
        // The second Throws therefore shows that the check reaches nested objects.
        seat["Player"] = JsonPacker.convertToJson(new PackedSeat());

        // Assert.Throws wants exactly Exception here, not a subclass.
        Assert.Throws<Exception>(() => JsonPacker.convertFromJson(player, typeof(PackedSeat)));
        Assert.Throws<Exception>(() => JsonPacker.convertFromJson(seat, typeof(PackedSeat)));
    }
}
