using System.Collections.Generic;
using UnityEngine;
using Jalrinor.Cs;

/// <summary>
/// Plays the game's sound effects, one audio source an effect.
/// </summary>
public class ShooterSoundManager : SingletonScript<ShooterSoundManager>
{
	private Dictionary<string, AudioSource> effects = new Dictionary<string, AudioSource>();

	public void PlayEffect(string name, bool loop)
	{
		AudioSource source;
		if(!effects.TryGetValue(name, out source))
		{
			source = gameObject.AddComponent<AudioSource>();
			source.clip = AudioClip.Create(name, 1, 1, 44100, false);
			effects[name] = source;
		}
		source.loop = loop;
		source.Play();
	}

	public void StopEffect(string name)
	{
		AudioSource source;
		if(effects.TryGetValue(name, out source))
		{
			source.Stop();
		}
	}
}
