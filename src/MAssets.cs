/*
 * Loads the Texture2D at a Resources path; a missing asset gives null.
 */
using UnityEngine;

public class MAssets {

	public static Texture getTexture(string path) {
		return Resources.Load(path, typeof(Texture2D)) as Texture;
	}
}
