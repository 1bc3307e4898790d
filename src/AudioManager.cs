using UnityEngine;

public enum AUDIO_SFX {
	COMPLETE,
	COUNTDOWN,
}

/// <summary>
/// Plays the app's sound effects. The clips are blank placeholders, a second of silence each.
/// </summary>
public static class AudioManager {
	private static readonly AudioClip[] m_clips = {
		AudioClip.Create("complete", 44100, 1, 44100, false),
		AudioClip.Create("countdown", 44100, 1, 44100, false),
	};

	public static void PlaySFX(AUDIO_SFX sfx, float volume, float pan) {
		AudioSource.PlayClipAtPoint(m_clips[(int)sfx], new Vector3(pan, 0, 0), volume);
	}
}
