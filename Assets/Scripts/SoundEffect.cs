using UnityEngine;

/// <summary>
/// Plays the game's sounds, Resources "Sounds/&lt;name&gt;", through one source that lasts across
/// scenes.
/// </summary>
[System.Serializable]
public class SoundEffect : MonoBehaviour {

	private static AudioSource source;

	public static void Play(Sound sound) {
		if (source == null) {
			GameObject holder = new GameObject("SoundEffect");
			DontDestroyOnLoad(holder);
			source = holder.AddComponent<AudioSource>();
		}
		source.clip = (AudioClip)Resources.Load("Sounds/" + sound, typeof(AudioClip));
		source.Play();
	}
}
