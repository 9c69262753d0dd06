/*
 * Slices one sprite-sheet texture into named sprites, using a JSON layout that maps each name to
 * [x, y, width, height], and serves them by name.
 */
using System.IO;
using UnityEngine;
using System.Collections.Generic;
using LitJson;


public class Spritesheet : MonoBehaviour {
	public TextAsset spritelayout;
	public Sprite spritesheet;
	Sprite[] sprites;
	Dictionary<string, Sprite> spriteMap;

	public Sprite GetSprite(string name) {
		Sprite s = null;
		// Unknown names return null rather than throwing.
		if (spriteMap.TryGetValue(name, out s) == false) {
			return null;

		}
		return s;
	}

	void Awake() {
		spriteMap = new Dictionary<string, Sprite> ();
		TextAsset layoutAsset = Instantiate (spritelayout);
		JsonData layout = JsonMapper.ToObject (layoutAsset.text);
		sprites = new Sprite[layout.Count-1]; // remove 1 to account for "filename"

		int i = 0;

		var h = spritesheet.texture.height;
		// The dictionary's key order sets the order of the sprites array.
		foreach (string n in layout.Keys) {
			if (n != "filename") {
				JsonData spritePos = layout[n];
				var x = (int)(double)spritePos[0];
				var y = (int)(double)spritePos[1];
				var width = (int)(double)spritePos[2];
				var height = (int)(double)spritePos[3];
			
				// Layout y counts from the top while Unity rects count from the bottom: with a
				// 256-high texture, y 0 and height 32 give a rect starting at 224.
				var r = new Rect(x, h-(y+height), width, height);
                var newSprite = Sprite.Create(spritesheet.texture, r,
                    new Vector2(.5f, .5f),
                    spritesheet.pixelsPerUnit);
				newSprite.name = n;
				spriteMap.Add(n, newSprite);
				sprites[i] = newSprite;
				i++;
			}
		}
	}

	/// <summary>
	/// Recreates every sprite from the current texture with the same rects and names and replaces
	/// the map entries. It then publishes SpritesheetWasJustReplaced.
	/// </summary>
	void rebuildSprites() {
		Sprite[] newSprites = new Sprite[sprites.Length];
		Vector2 v = new Vector2(.5f, .5f);
		for (var i = 0; i < sprites.Length; i++) {
			Sprite before = sprites[i];
			Sprite after = Sprite.Create(spritesheet.texture, before.rect, 
				v, spritesheet.pixelsPerUnit);
			after.name = before.name;
			newSprites[i] = after;

			spriteMap[before.name] = after;
		}

		sprites = newSprites;

		MetagameEvents.SpritesheetWasJustReplaced.Publish(GameEventArgs.Empty);
	}
}
