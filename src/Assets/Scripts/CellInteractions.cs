/*
 * Runs a cell's interaction by its interactor string: an exit completes the level and a door is
 * replaced by a door cell. Only the door returns true.
 */
using System;

public static class CellInteractions
{
	public static bool Interact (CellInfo info, Actor actor)
	{
		if (String.IsNullOrEmpty (info.interactor)) {
			return false;
		}
		switch (info.interactor) {
			case "exit":
				LevelManager.CompleteLevel ();
				return false;
			case "door":
				info.ReplaceWith (CellType.door);
				return true;
			default:
				Log.Warning ("Do not recognize interaction '{0}'", info.interactor);
				break;
		}
		return false;
	}
}
