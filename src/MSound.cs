using UnityEngine;

/// <summary>
/// A sound effect on an object with an AudioSource. All sounds share one volume, 0 to 1.
/// </summary>
public class MSound : MonoBehaviour {
	public static float volume = 1;

	/// <summary>
	/// At volume 0 the clip is not played at all.
	/// </summary>
	public void play() {
		AudioSource source = GetComponent<AudioSource>();
		source.volume = volume;
		if (volume > 0) {
			source.Play();
		}
	}
}
