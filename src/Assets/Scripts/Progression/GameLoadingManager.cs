/*
 * Restores a saved game from the JSON string stored in PlayerPrefs under saved-game. A missing or
 * empty save logs a warning and stops; a version other than 1.0 only warns and loading carries on.
 * Region details go into WorldStateManager first, then the world model is rebuilt from the saved
 * size, actors and tiles.
 */
using UniRx;
using UnityEngine;

public static class GameLoadingManager {
    public static void LoadNow() {
		string json = PlayerPrefs.GetString("saved-game");
		if(string.IsNullOrEmpty(json)) {
			Log.Warning("Cannot load game, no save json");
			return;
		}

		SaveData1 parsed = LitJson.JsonMapper.ToObject<SaveData1>(json);

		if(parsed.meta.version != 1.0) {
			Log.Warning("Mismatched version numbers, version = {0}, desired version = 1.0", parsed.meta.version);
		}

		setupWorldStateManager(parsed.WorldStateManager);
		setupWorldModel(parsed.WorldModel);
		setupPlayer(parsed.Player);
	}

	private static void setupWorldStateManager(WorldStateManagerJson data) {
		WorldStateManager worldState = WorldStateManager.Instance;
		worldState.SetPlayerStartRegion(data.RegionPlayerStartX, data.RegionPlayerStartY);
		worldState.SetNewRegionDetails(data.RegionX, data.RegionY, data.ThreatLevel, data.Biome, data.Depth);
	}

	private static void setupWorldModel(WorldModelJson data) {
		World.Instance.SetFromSaveData(data.Width, data.Height, data.Actors, data.Tiles);
	}
	
	private static void setupPlayer(PlayerJson data) {
		Log.Warning("setupPlayer not implemented");
	}
}
