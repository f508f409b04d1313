using UnityEngine;

/// <summary>
/// Looping music with its own volume. A change of volume reaches music already playing.
/// </summary>
public class MMusic : MonoBehaviour {
	private static float _volume = 1;

	public static float volume {
		get { return _volume; }
		set {
			_volume = value;
			foreach (MMusic music in FindObjectsOfType<MMusic>()) {
				music.GetComponent<AudioSource>().volume = value;
			}
		}
	}

	public void play() {
		AudioSource source = GetComponent<AudioSource>();
		source.loop = true;
		source.volume = volume;
		if (volume > 0) {
			source.Play();
		}
	}
}
