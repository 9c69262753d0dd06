/*
 * Builds CellInfo records from a cell CSV, starting from a CellType name, a CSV row name or a TMX
 * tile id. A TMX id is turned into a row name through an id-to-name map that is built lazily
 * alongside the CSV. CreateFromCSVName falls back to the "floor" row when a name is missing, then
 * maps the row's category to a CellType by enum name. CellInfo pairs these static properties with
 * runtime air, fire and vacuum state and a back link to its Cell view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class CellInfoFactory {
	/// <summary>
	/// Loaded by the first initIfNeeded call and shared by every factory method, together with the
	/// TMX map.
	/// </summary>
	static CsvDataStore infoData;


	/// <summary>
	/// this is a dictionary mapping tmx IDs to their cell names
	/// </summary>
	static Dictionary<int, string> _tmxIdToNameMapping;

	/// <summary>
	/// Creates a new cell info from a cell type (uses name: cell type)
	/// WARNING: passes null for name
	/// </summary>
	public static CellInfo CreateFromType (CellType type, string name = null) {
		var result = new CellInfo ();
		AssignCellType (result, type, name);
		return result;
	}

	public static CellInfo CreateFromTmxId (int tmxID) {
		return CreateFromCSVName (GetCellNameFromTmxID (tmxID));
	}

	public static string GetCellNameFromTmxID (int id) {
		initIfNeeded ();


		// Id 0 maps to outer space without any lookup.
		if (id == 0)
			return "outerSpace";

		if (!_tmxIdToNameMapping.ContainsKey (id)) {
			Log.Warning ("TMX ID {0} doesn't exist", id);
			// This null is passed on by CreateFromTmxId to CreateFromCSVName, which logs a warning
			// for it.
			return null;
		}

		string name = _tmxIdToNameMapping [id];
		if (string.IsNullOrEmpty(name)) {
			Log.Warning ("Cannot find cell name from {0}", id);
		}

		return name;
	}

	public static CellInfo CreateFromCSVName (string name) {
		initIfNeeded ();

		var result = new CellInfo ();
		if (string.IsNullOrEmpty (name)) {
			Log.Warning ("cell name is null/empty!");
		}
		// Reading the category checks that the row exists; any exception here turns the request
		// into a floor cell.
		try {
			infoData.GetString (name, "category");
		} catch {
			Log.Warning ("Failure to find cell {0}", name);
			return CreateFromCSVName ("floor");

		}
		// CellType.count is a placeholder that the category match below replaces; if no enum name
		// matches, the type stays count.
		AssignCellType (result, CellType.count, name);

		bool found = false;
		// For example, category "outerSpace" matches CellType.outerSpace, and the next check then
		// resets Air to 0.
		for (int i = 0; i < (int)CellType.count && !found; i++) {
			if (result.category == ((CellType)i).ToString()){
				result.CellType = (CellType)i;
				found = true;
			}
		}
		// AssignCellType set Air from the placeholder type, which means full air, so outer space
		// has to be zeroed here.
		if (result.CellType == CellType.outerSpace)
			result.Air = 0;
		return result;

	}

	public static void AssignCellType(CellInfo info, CellType type, string name = null) {
		initIfNeeded ();
		// A null name uses the enum name as the row key, e.g. CellType.outerSpace reads the row
		// "outerSpace".
		if (name == null)
			name = type.ToString (); // "floor"

		info.name = name;
		info.CellType = type;
		info.category = infoData.GetString (name, "category");
		info.sprite = infoData.GetString (name, "sprite");
		info.actor = infoData.GetString (name, "actor");
		info.has_floor = infoData.GetBool (name, "has_floor");
		info.passable = infoData.GetBool (name, "passable");
		info.AirflowAllowed = infoData.GetInt (name, "airflow");
		info.flammability = infoData.GetInt (name, "flammability");
		info.integrity = infoData.GetInt (name, "integrity");
		info.autotiles = infoData.GetBool (name, "autotiles");
		info.casts_shadow = infoData.GetBool (name, "casts_shadow");
		info.receives_shadow = infoData.GetBool (name, "receives_shadow");
		info.interactor = infoData.GetString (name, "interactor");
		info.can_be_jumped_over = infoData.GetBool (name, "can_be_jumped_over");
		info.animation_frames = infoData.GetBool (name, "animation_frames");
		info.animation_speed = infoData.GetBool (name, "animation_speed");

		// -1 in the airflow column stands for the wide-open airflow setting.
		if (info.AirflowAllowed == -1)
			info.AirflowAllowed = Settings.WideOpenAirflowAllowed;

		// Empty strings become null so that callers only need to test for null; Cell.setSprite
		// hides the floor when sprite is null.
		if (string.IsNullOrEmpty(info.sprite)) {
			info.sprite = null;
		}
		if (string.IsNullOrEmpty (info.interactor)) {
			info.interactor = null;
		}


		// Air depends on the type passed in, not on the category found later.
		info.Air = type == CellType.outerSpace ? 0 : Settings.FullAirAmount;
		info.Spritesheet = info.sprite == null ? null : "ship-grey";
	}


	static void initIfNeeded () {
		if (infoData == null) {
			infoData = new CsvDataStore (Settings.FileCellInfos);
			_tmxIdToNameMapping = new Dictionary<int, string> ();

			// Rows with an empty or non-positive tmx_id are skipped, the name is taken from column
			// 0, and on a duplicate id the first row is kept. int.Parse throws on a non-numeric
			// id.
			int rows = infoData.NumRows;
			var tmxIdColumn = infoData.ColumnMappings ["tmx_id"];
			for (int row = 0; row < rows; row++) {
				var rowData = infoData.GetRow (row);
				var tmx_id = rowData [tmxIdColumn];
				if (!string.IsNullOrEmpty (tmx_id)) {
					var tmx_id_int = int.Parse (tmx_id);
					if (tmx_id_int > 0) {

						if (_tmxIdToNameMapping.ContainsKey (tmx_id_int)) {
							Log.Warning ("Duplicate key id: {0}", tmx_id_int);
							continue;
						}
						_tmxIdToNameMapping.Add (tmx_id_int, rowData [0]);
					}
				}
			}
		}
}
}

[System.Serializable]
public class CellInfo {
	public string name;
	public string category;
	public string sprite;
	public string actor;
	public bool has_floor;
	public bool passable;
	public int flammability;
	public int integrity;
	public bool autotiles;
	public bool casts_shadow;
	public bool receives_shadow;
	public string interactor;
	public bool can_be_jumped_over;
	public bool animation_frames;
	public bool animation_speed;

	public int damage;
	/// <summary>
	/// Runtime fire flag, which Cell and Spaceship copy into the fire overlay's visibility.
	/// </summary>
	public bool Fire = false;
	public CellType CellType;
	/// <summary>
	/// Back link to the view, set by Spaceship.Start when it creates the cells.
	/// </summary>
	public Cell Cell;
	public string Spritesheet = null;
	public bool Animated = false;

	public CellInfo() {}
	/// <summary>
	/// Sets only the type, air, a sprite named after the type and the sheet; it reads nothing from
	/// the CSV.
	/// </summary>
	public static CellInfo Create(CellType cellType) {
		Log.Warning ("Creating CellInfo with static Create function (obsolete)");
		var result = new CellInfo ();
		result.CellType = cellType;
		if (cellType == CellType.outerSpace) {
			result.Air = 0;
		} else {
			result.Air = Settings.FullAirAmount;
		}

		result.Fire = false;
		result.sprite = cellType == CellType.outerSpace ? null : cellType.ToString ();
		result.Spritesheet = result.sprite == null ? null : "ship-grey";
		return result;
	}

	/// <summary>
	/// Current air amount: 0 is empty and Settings.FullAirAmount is full.
	/// </summary>
	public int Air = 0;
	public int VacuumPower = 0;
	public int VacuumsLeft = 0;
	public int AirMovementRemaining = 0;
	public int AirflowAllowed = 0;

	public override string ToString() {
		// The "vacuum" pair prints VacuumsLeft then VacuumPower, and the second "air" pair prints
		// AirMovementRemaining then AirflowAllowed.
		return string.Format("{0}({1},{2}) type={3} sheet={4} air={5} vacuum={6}/{7} air={8}/{9} fire={10} ",
			Cell == null ? "<null cell>" : Cell.name,
			Cell == null ? "?" : Cell.X.ToString(),
			Cell == null ? "?" : Cell.Y.ToString(),
			CellType, Spritesheet, Air, VacuumsLeft, VacuumPower, AirMovementRemaining, AirflowAllowed, Fire
		);
	}
}
