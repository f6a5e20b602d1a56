// Stand-in for Unity's built-in components that the game uses: AudioSource and AudioClip (the
// speaker prints "♪ name"), Animation, ParticleSystem, Renderer, Material and BoxCollider.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }
		/// <summary>A blank clip of lengthSamples at frequency Hz.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = lengthSamples / (float)frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool playing;
		float playStart;

		public bool isPlaying { get { return playing && (object)clip != null && (loop || Time.time - playStart < clip.length); } }
		public void Play()
		{
			if ((object)clip == null) return;
			playing = true;
			playStart = Time.time;
			Console.WriteLine("♪ " + clip.name);
		}
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip oneShot) { if ((object)oneShot != null) Console.WriteLine("♪ " + oneShot.name); }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class Animation : Behaviour
	{
		readonly List<AnimationClip> clips = new List<AnimationClip>();
		public AnimationClip clip;
		string current;
		float start, currentLength;

		public void AddClip(AnimationClip newClip, string newName)
		{
			clips.Add(new AnimationClip { name = newName, length = newClip.length });
			if ((object)clip == null) clip = clips[0];
		}
		public bool Play() { return (object)clip != null && Play(clip.name); }
		public bool Play(string animation)
		{
			AnimationClip found = clips.Find(c => c.name == animation);
			if ((object)found == null) return false;
			current = animation;
			currentLength = found.length;
			start = Time.time;
			return true;
		}
		public void Stop() { current = null; }
		public bool IsPlaying(string name) { return current == name && Time.time - start < currentLength; }
	}

	public class Material : Object
	{
		public int renderQueue = 2000;
		public Material() { }
		public Material(Material source) { name = source.name; renderQueue = source.renderQueue; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public Material sharedMaterial = new Material();
		bool ownMaterial;
		/// <summary>This renderer's own copy of the shared material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (!ownMaterial) { sharedMaterial = new Material(sharedMaterial); ownMaterial = true; }
				return sharedMaterial;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public float emissionRate = 10f;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }
}
