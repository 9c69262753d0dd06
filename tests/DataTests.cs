/*
 * Checks that the ability and cell tables, the sprite sheets and the room files load through the
 * game's own readers and give the expected values. The class is in the Engine collection because
 * Host and Play.Started build the game's managers.
 */
using System.IO;
using System.Linq;
using Xunit;

[Collection("Engine")]
public class DataTests
{
    [Fact]
    public void TheTablesAreReadByTheGamesOwnCode()
    {
        var store = new AbilityStore();
        // The ability table holds one info for each Ability value below Count.
        Assert.Equal((int)Ability.Count, store.AllInfos.Length);
        Assert.Equal(Ability.jump, store.GetAbilityInfo(Ability.jump).Ability);

        // Tmx id 77 gives a door cell that has the door interactor and is not passable.
        var door = CellInfoFactory.CreateFromTmxId(77);
        Assert.Equal(CellType.door, door.CellType);
        Assert.Equal("door", door.interactor);
        Assert.False(door.passable);
        Assert.True(CellInfoFactory.CreateFromCSVName("wall").autotiles);

        Play.Started();
        Assert.IsType<PlayerBrain>(Play.Player.Brain);
        Assert.True(Play.Player.IsPushable);
        Assert.True(Play.Player.Abilities.HasAbility(Ability.jump));
    }

    [Fact]
    public void AnUnknownSpritesheetOrDamageTypeIsWarnedOfAndGivesNothing()
    {
        new Host(1);
        Assert.Null(SpritesheetManager.Instance.GetSprite("floor.png", "no-such-sheet"));
        // Acid is not a damage type name and reads as None, while Fire reads as Fire.
        Assert.Equal(DamageType.None, Aura.DamageTypeExtensionMethods.ToDamageType("Acid"));
        Assert.Equal(DamageType.Fire, Aura.DamageTypeExtensionMethods.ToDamageType("Fire"));
    }

    [Theory]
    [InlineData("ship_5_5")]
    [InlineData("bridge")]
    [InlineData("engines")]
    public void EachRoomFileHasGroupsWithMetaLayers(string name)
    {
        // Each room file is read from Data under the test's base directory, and one random group
        // of the file is checked.
        var tmx = new TMX(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Data", name + ".json")));
        string group = tmx.GetRandomGroup();
        foreach (var layer in tmx.GetLayerGroup(group))
            Assert.NotNull(tmx.GetMetadataForLayer(layer));
        // Only the bridge must carry the value 386 somewhere in the metadata of its group's first
        // layer.
        if (name == "bridge")
            Assert.Contains(386, tmx.GetMetadataForLayer(tmx.GetLayerGroup(group)[0]).Cast<int>());
    }
}
