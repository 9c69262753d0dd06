/*
 * Tests of the CSV reader, the CSV table store and the TMX map reader on small inputs. xUnit makes
 * a new instance for each test, so each test gets its own temporary folder and Dispose deletes it
 * afterwards. TempCsv writes text to a randomly named file in that folder. The TMX tests parse the
 * shared JSON string of five layers below.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

public class CsvAndTmxTests : IDisposable
{
    readonly string dir = Directory.CreateTempSubdirectory("csv-tests-").FullName;

    public void Dispose() { Directory.Delete(dir, true); }

    string TempCsv(string text)
    {
        var file = Path.Combine(dir, Path.GetRandomFileName() + ".csv");
        File.WriteAllText(file, text);
        return file;
    }

    [Fact]
    public void ReadRowKeepsCommasAndDoubledQuotesInQuotedFieldsAndATrailingCommaAddsAnEmptyField()
    {
        // The row has a quoted field holding a comma and doubled quotes, and it ends in a comma.
        // Four fields come back: the quotes are undone and the last field is empty.
        using (var reader = new CsvFileReader(TempCsv("door,\"Door, \"\"closed\"\"\",5,\n")))
        {
            var row = new CsvRow();
            Assert.True(reader.ReadRow(row));
            Assert.Equal(new[] { "door", "Door, \"closed\"", "5", "" }, row);
        }
    }

    [Fact]
    public void StoreLooksUpRowsByFirstColumnAndColumnsByTitleAndReadsEmptyCellsAsFalseAndZero()
    {
        var file = TempCsv("name,Max Health,passable\nfloor,,1\ncrate,2,\n");
        var store = new CsvDataStore(file);
        // FileShare.None makes Open throw if any handle to the file is still open.
        using (File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { } // the store let go of its file
        // The title "Max Health" is found as max_health. Row index 1 is crate, counting from the
        // first row after the titles. An empty passable reads as false and an empty max_health
        // reads as 0.
        Assert.Equal("2", store.Get("crate", "max_health"));
        Assert.Equal(2, store.GetInt(1, "max_health"));
        Assert.True(store.GetBool("floor", "passable"));
        Assert.False(store.GetBool("crate", "passable"));
        Assert.Equal(0, store.GetInt("floor", "max_health"));
    }

    [Fact]
    public void StoreThrowsOnAMissingKeyOrTitle()
    {
        var store = new CsvDataStore(TempCsv("name,category\nfloor,floor\n"));
        Assert.Throws<KeyNotFoundException>(() => store.GetRowByFirstColumn("lava"));
        Assert.Throws<KeyNotFoundException>(() => store.GetString("floor", "colour"));
    }

    // Two layers of a 2x3 map, data top row first; one skipped, one metadata, and a second group.
    const string Tmx = @"{""width"":2,""height"":3,""layers"":[
        {""name"":""room_1"",""data"":[1,2,3,4,5,6]},
        {""name"":""room_1_meta"",""data"":[0,0,0,386,0,0]},
        {""name"":""_notes"",""data"":[9,9,9,9,9,9]},
        {""name"":""room_2"",""data"":[7,7,7,7,7,7]},
        {""name"":""floor-room_1"",""data"":[1,1,1,1,1,1]}]}";

    [Fact]
    public void TmxReadsRowsTopFirstSoTheFirstRowIsTheHighestY()
    {
        var layer = new TMX(Tmx).GetLayer("room_1");
        // Data runs top row first, so in a 2x3 layer the first two values land at y = 2 and the
        // last two at y = 0.
        Assert.Equal(new[] { 1, 2 }, new[] { layer[0, 2], layer[1, 2] });
        Assert.Equal(new[] { 3, 4 }, new[] { layer[0, 1], layer[1, 1] });
        Assert.Equal(new[] { 5, 6 }, new[] { layer[0, 0], layer[1, 0] });
    }

    [Fact]
    public void TmxSkipsUnderscoreLayersGroupsByNameLeavesMetaOutOfGroupsAndGivesNullForMissingLayers()
    {
        var tmx = new TMX(Tmx);
        Assert.Null(tmx.GetLayer("_notes"));
        // Groups take the name before the _N suffix: room_1 and room_2 form room, floor-room_1
        // forms floor-room, and room_1_meta joins no group.
        Assert.Equal(new[] { "room_1", "room_2" }, tmx.GetLayerGroup("room"));
        Assert.Equal(new[] { "floor-room_1" }, tmx.GetLayerGroup("floor-room"));
        // 386 is the fourth value, on row 1 from the top in column 1. Row 1 gives y = 3 - 1 - 1 =
        // 1, so the value sits at [1, 1].
        Assert.Equal(386, tmx.GetMetadataForLayer("room_1")[1, 1]);
        Assert.Null(tmx.GetMetadataForLayer("room_2"));
        Assert.Null(tmx.GetLayer("room_3"));
        Assert.Null(tmx.GetLayerGroup("hall"));
        Assert.Null(tmx.GetRandomLayerFromGroup("hall"));
        // With only one layer in the group, all five random picks return that same layer object.
        for (int i = 0; i < 5; i++) Assert.Same(tmx.GetLayer("floor-room_1"), tmx.GetRandomLayer("floor-room"));
    }
}
