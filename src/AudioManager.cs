using UnityEngine;

/// <summary>
/// Plays the named sound effects on the _AudioManager object; while that object is inactive (sound
/// off) nothing plays.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public static GameObject _AudioManager;

	void Awake ()
	{
		_AudioManager = gameObject;
	}

	public static void AudioFX1 (string name, float volume)
	{
		if (_AudioManager.activeSelf) {
			_AudioManager.GetComponent<AudioSource> ().PlayOneShot (Resources.Load ("Sound/" + name) as AudioClip, volume);
		}
	}

	// The flag and channel choose how a mixer would play it; every effect here is one shot.
	public static void AudioFX (string name, float volume, bool flag, int channel)
	{
		AudioFX1 (name, volume);
	}
}
