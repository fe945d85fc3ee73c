using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sound of the game. Three own sources play the GUI clicks, the ambient and the music; the scene
/// objects (men, tents, cars) register their sources with ToList and play on them through
/// PlayGameScene. Clips are loaded once per track from Resources "Sound/&lt;track&gt;".
/// </summary>
public class SoundManager : MonoBehaviour
{
	static SoundManager use;
	[SerializeField] AudioSource guiSource;
	[SerializeField] AudioSource ambientSource;
	[SerializeField] AudioSource musicSource;
	/// <summary>
	/// Sources of the game scene; they are muted while a mini-game moves the listener away.
	/// </summary>
	static List<AudioSource> listScene = new List<AudioSource>();
	static Dictionary<msTrack, AudioClip> myClips = new Dictionary<msTrack, AudioClip>();
	static bool sceneMuted = false;

	void Awake()
	{
		use = this;
		if(guiSource == null) guiSource = gameObject.AddComponent<AudioSource>();
		if(ambientSource == null) ambientSource = gameObject.AddComponent<AudioSource>();
		if(musicSource == null) musicSource = gameObject.AddComponent<AudioSource>();
		ambientSource.loop = true;
		musicSource.loop = true;
	}

	/// <summary>
	/// The options' volumes: music for the ambient and the music, sound for the GUI.
	/// </summary>
	void Update()
	{
		ambientSource.volume = musicSource.volume = Control.volumeMusic * 0.01f;
		guiSource.volume = Control.volumeSound * 0.01f;
	}

	/// <summary>
	/// GameAmbient and GameMusik are the ambient of the current location (AmbientLocation1..4).
	/// </summary>
	static msTrack CorrectTrack(msTrack track)
	{
		if((track == msTrack.GameAmbient || track == msTrack.GameMusik) && Player.currentLocation > 0 && Player.currentLocation < 5)
			return (msTrack)((int)msTrack.AmbientLocation1 + Player.currentLocation - 1);
		return track;
	}

	static AudioClip GetClip(msTrack track)
	{
		AudioClip clip;
		if(!myClips.TryGetValue(track, out clip) || clip == null)
		{
			clip = Resources.Load("Sound/" + track.ToString()) as AudioClip;
			myClips[track] = clip;
		}
		return clip;
	}

	static void Play(AudioSource source, msTrack track, bool loop)
	{
		if(track == msTrack.None)
		{
			source.Stop();
			return;
		}
		source.clip = GetClip(CorrectTrack(track));
		source.loop = loop;
		source.Play();
	}

	public static msTrack PlayGUI
	{
		set { Play(use.guiSource, value, false); }
	}
	public static msTrack PlayAmbient
	{
		set { Play(use.ambientSource, value, true); }
	}
	public static msTrack PlayMusik
	{
		set { Play(use.musicSource, value, true); }
	}

	/// <summary>
	/// Registers a source of the game scene (none: nothing).
	/// </summary>
	public static AudioSource ToList
	{
		set {
			if(value == null) return;
			listScene.RemoveAll(s => s == null);
			if(!listScene.Contains(value))
			{
				listScene.Add(value);
				value.mute = sceneMuted;
			}
		}
	}

	/// <summary>
	/// True while a mini-game or the mine is open: the scene sources fall silent.
	/// </summary>
	public static bool offsetListener
	{
		set {
			sceneMuted = value;
			listScene.RemoveAll(s => s == null);
			foreach(AudioSource s in listScene)
				s.mute = value;
		}
	}

	/// <summary>
	/// Plays a track on a scene source after delay samples (44100 a second), at the options' sound
	/// volume. With restart false a source that already plays this track goes on.
	/// </summary>
	public static void PlayGameScene(AudioSource source, msTrack track, ulong delay = 0, bool loop = false, bool restart = true)
	{
		if(source == null) return;
		AudioClip clip = GetClip(CorrectTrack(track));
		if(!restart && source.isPlaying && source.clip == clip) return;
		source.clip = clip;
		source.loop = loop;
		source.volume = Control.volumeSound * 0.01f;
		source.Play(delay);
	}

	public static void Stopped(AudioSource source)
	{
		if(source == null) return;
		source.loop = false;
		source.Stop();
	}
}
