/*
 * Plays background music and sound effects from AudioFiles on this object, under a sound on/off
 * setting kept in PlayerPrefs. Awake takes the last clip as looping music at volume 0.2 and starts
 * it. Play routes every effect through one shared AudioSource. current points at the most recent
 * instance to wake or start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager current;

	public AudioClip[] AudioFiles;

	AudioSource audioSource, BackGroundMusic;

	void Start()
	{
		current = this;
	}

	void Awake()
	{
		current = this;

		// AudioFiles must hold at least one clip, or indexing Length - 1 throws.
		BackGroundMusic = AddAudioBack(AudioFiles[AudioFiles.Length - 1]);
		PlayBackgroundMusic();
	}

	AudioSource AddAudioBack(AudioClip audioClip)
	{
		AudioSource audioSourceBack = gameObject.AddComponent<AudioSource>();
		audioSourceBack.playOnAwake = true;

		audioSourceBack.clip = audioClip;
		audioSourceBack.loop = true;

		return audioSourceBack;
	}

	/// <summary>
	/// One AudioSource is created on first use and reused afterwards, so a new effect replaces the
	/// previous clip and cuts it off.
	/// </summary>
	AudioSource AddAudio(AudioClip audioClip)
	{
		if (audioSource != null)
		{
			audioSource.playOnAwake = false;
			audioSource.clip = audioClip;

		}

		else
		{
			audioSource = gameObject.AddComponent<AudioSource>();
			audioSource.playOnAwake = false;

			audioSource.clip = audioClip;
		}

		return audioSource;
	}

	/// <summary>
	/// Polls at frame-length intervals until the source stops, then removes the component.
	/// </summary>
	IEnumerator RemoveAudioSource(AudioSource source)
	{
		while (source.isPlaying)
		{
			yield return new WaitForSeconds(Time.deltaTime);
		}


		Destroy(source);
	}

	/// <summary>
	/// Does nothing while sound is off. A muted but still playing track is unmuted rather than
	/// restarted.
	/// </summary>
	public void PlayBackgroundMusic()
	{
		if (isSound)
		{
			if (BackGroundMusic != null)
			{
				if (BackGroundMusic.isPlaying)
				{
					BackGroundMusic.mute = false;
					BackGroundMusic.volume = 0.2f;
				}

				else
				{
					BackGroundMusic.Play();
					BackGroundMusic.volume = 0.2f;
				}
			}
		}
	}

	public void StopSound()
	{
		if (BackGroundMusic != null)
		{
			BackGroundMusic.mute = true;
		}
	}

	/// <summary>
	/// Stored as 1 or 0 under "sound", on by default. Setting it mutes or unmutes every AudioSource
	/// on this object, and turning it on starts the music if it isn't playing.
	/// </summary>
	public bool isSound
	{
		get
		{
			int val = PlayerPrefs.GetInt("sound", 1);

			return (val == 0 ? false : true);
		}
		set
		{
			int val = value ? 1 : 0;
			PlayerPrefs.SetInt("sound", val);

			// SetAllAudioSources takes a mute flag, so the value is inverted: turning sound off
			// mutes every source.
			SetAllAudioSources(!value);
			PlayBackgroundMusic();
		}
	}

	public void SetAllAudioSources(bool val)
	{
		AudioSource[] audios = GetComponents<AudioSource>();

		foreach (AudioSource audio in audios)
		{
			audio.mute = val;
		}
	}

	/// <summary>
	/// index must be within AudioFiles, and nothing plays while sound is off. vol, pitch and loop
	/// stay on the shared source until the next call changes them.
	/// </summary>
	public void Play(int index, float vol = 1, float pitch = 1, bool loop = false)
	{
		if (isSound)
		{
			AudioSource source = AddAudio(AudioFiles[index]);

			if (source.loop != loop)
			{
				source.loop = loop;
			}

			source.volume = vol;
			source.pitch = pitch;

			source.Play();
		}
	}
}
