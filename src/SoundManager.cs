using UnityEngine;

/// <summary>
/// Mutes or unmutes all of the game's sound.
/// </summary>
public class SoundManager {

	private static SoundManager instance;

	public static SoundManager getInstance () {
		if (instance == null) {
			instance = new SoundManager ();
		}
		return instance;
	}

	public void setSound (bool sound) {
		AudioListener.volume = sound ? 1 : 0;
	}
}
