/*
 * Builds a JSON snapshot of the running game with LitJson. calcSaveGameJson returns null outside
 * Gameplay; otherwise it fills a SaveData1 with version 1.0, the world size, each actor's
 * position, health, design tile and save data, the tiles as strings, the region details and the
 * player's position and health. The JsonWriter extensions write a named string or int property in
 * one call.
 */
using LitJson;
using UniRx;
using UnityEngine;

public static class JsonExtensions {
    public static void WriteProperty(this JsonWriter writer, string property, string val) {
        writer.WritePropertyName(property);
        writer.Write(val);
    }
    public static void WriteProperty(this JsonWriter writer, string property, int val) {
        writer.WritePropertyName(property);
        writer.Write(val);
    }
}
public class GameSavingManager {
	public static void SaveNow() {
	}

	private static string calcSaveGameJson() {
		GameState state = GameStateManager.Instance.CurrentState;
		if(state != GameState.Gameplay) { return null; }

		SaveData1 data = new SaveData1();
		data.meta = new MetaJson();
		data.meta.version = 1.0f;

		data.WorldModel = new WorldModelJson();
		World worldModel = World.Instance;
		data.WorldModel.Width = worldModel.Width;
		data.WorldModel.Height = worldModel.Height;
		var actors = worldModel.AllActors;
		data.WorldModel.Actors = new ActorInfo[actors.Count];
		for(int i = 0; i < actors.Count; i++) {
			var actor = actors[i];
			data.WorldModel.Actors[i] = new ActorInfo(actor.X, 
				actor.Y, 
				actor.Health, 
				actor.DesignTile.ToString(),
				actor.SaveData);
		}
		var tiles = worldModel.GetTiles();
		// Tiles are flattened row by row: index i maps to x = i % Width and y = i / Width, so with
		// Width 10, index 23 is tile (3, 2). This relies on the tile array's first dimension
		// matching the world Width.
		data.WorldModel.Tiles = new string[tiles.GetLength(0) * tiles.GetLength(1)];
		for(int i = 0; i < tiles.Length; i++) {
			data.WorldModel.Tiles[i] = tiles[i % data.WorldModel.Width, 
				i / data.WorldModel.Width].ToString();
		}

		WorldStateManager worldState = WorldStateManager.Instance;
		data.WorldStateManager = new WorldStateManagerJson();
		data.WorldStateManager.RegionX = worldState.RegionX;
		data.WorldStateManager.RegionY = worldState.RegionY;
		data.WorldStateManager.Depth = worldState.Depth;
		data.WorldStateManager.ThreatLevel = worldState.ThreatLevel;
		data.WorldStateManager.Biome = worldState.Biome;
		data.WorldStateManager.RegionPlayerStartX = worldState.RegionPlayerStartX;
		data.WorldStateManager.RegionPlayerStartY = worldState.RegionPlayerStartY;
		
		Actor player = PlayerBrain.Instance.Body;
		data.Player = new PlayerJson();
		data.Player.X = player.X;
		data.Player.Y = player.Y;
		data.Player.MaxHealth = player.MaxHealth;
		data.Player.Health = player.Health;
		
		return LitJson.JsonMapper.ToJson(data);
	}
}
