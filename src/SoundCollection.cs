/*
 * Serializable group of clips under one name, with a pitch range.
 */
using UnityEngine;

[System.Serializable]
public class SoundCollection 
{
	public string Name;
	public float MinPitch,MaxPitch;
	public AudioClip[] Sounds;
}
