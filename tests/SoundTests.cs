/*
 * Tests AudioManager's sound slots using a resource loader that records each path and returns a 2
 * s clip, or null for Audio/Missing. Each _SetData registers a sound in a child AudioSource, at
 * most ten. Play, stop and destroy then work by name, by type or in batch, and batch calls leave
 * sounds registered as excluded unless passed true. Fades lower a sound's volume, stop it and put
 * the volume back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests : WorldTest
{
	readonly List<string> loads = new List<string>();
	readonly string[] names = { "BGM_Main", "BGM_Keep", "SE_Hit", "SE_Step", "Voice" };

	AudioManager Audio()
	{
		EngineHost.ResourceLoader = path =>
		{
			loads.Add(path);
			// Substring(6) drops "Audio/" so the clip is named after the sound; 88200 samples at
			// 44100 Hz give the 2 s length checked below.
			return path == "Audio/Missing" ? null : AudioClip.Create(path.Substring(6), 88200, 1, 44100, false);
		};
		AudioManager am = new GameObject("Audio").AddComponent<AudioManager>();
		// Source reaches the manager through GC.C_AudioManager, so the new component must be the
		// one found there.
		Assert.Same(am, GC.C_AudioManager);
		return am;
	}

	static AudioSource Source(string name)
	{
		return GC.C_AudioManager.GetComponentsInChildren<AudioSource>().FirstOrDefault(s => s.clip != null && s.clip.name == name);
	}

	/// <summary>Two BGMs (one kept out of batch control), two SEs and a batch-excluded sound of no type.</summary>
	AudioManager Mixed()
	{
		AudioManager am = Audio();
		am._SetData("BGM_Main", enumSoundType.BGM);
		am._SetData("BGM_Keep", enumSoundType.BGM, true);
		am._SetData("SE_Hit", enumSoundType.SE);
		am._SetData("SE_Step", enumSoundType.SE);
		am._SetData("Voice", enumSoundType.NoType, true);
		return am;
	}

	string Playing() { return string.Join(",", names.Where(n => Source(n).isPlaying)); }
	/// <summary>
	/// A length above 0 is the sign that a sound still holds its clip.
	/// </summary>
	string Loaded(AudioManager am) { return string.Join(",", names.Where(n => am._ReturnSoundLength(n) > 0)); }
	void PlayAll(AudioManager am) { foreach (string n in names) am._Play(n); }

	[Fact]
	public void LoadsEachSoundOnceAndPlaysIt()
	{
		AudioManager am = Audio();
		am._SetData("BGM_Title", enumSoundType.BGM);
		// A second registration of the same name must not load again or add a source.
		am._SetData("BGM_Title", enumSoundType.BGM);

		Assert.Equal("♪ BGM_Title", Capture(() => am._Play("BGM_Title")).Trim());
		Assert.Single(am.GetComponentsInChildren<AudioSource>());
		Assert.Equal(new[] { "Audio/BGM_Title" }, loads);
		Assert.True(Source("BGM_Title").isPlaying && Source("BGM_Title").loop);
		Assert.Equal(2f, am._ReturnSoundLength("BGM_Title"));
		Assert.Equal(0f, am._ReturnSoundLength(""));
		Assert.Equal(0f, am._ReturnSoundLength("BGM_Other"));
	}

	[Fact]
	public void TenSlotsAtMostAndMissingClipsStaySilent()
	{
		AudioManager am = Audio();
		am._SetData("Missing");
		// Missing takes a slot with no clip, so SE_1 to SE_9 fill the other nine, and SE_10 finds
		// none and is never loaded.
		for (int i = 1; i <= 10; i++) am._SetData("SE_" + i, enumSoundType.SE);

		Assert.Equal(10, am.GetComponentsInChildren<AudioSource>().Length);
		Assert.Equal(2f, am._ReturnSoundLength("SE_9"));
		Assert.Equal(0f, am._ReturnSoundLength("SE_10"));
		Assert.Equal(0f, am._ReturnSoundLength("Missing"));
		Assert.DoesNotContain("Audio/SE_10", loads);
		Assert.Equal("", Capture(() => { am._Play("Missing"); am._Play("SE_10"); }));
	}

	[Fact]
	public void StopsByNameByTypeAndAllKeepingBatchExcludedSounds()
	{
		AudioManager am = Mixed();
		PlayAll(am);
		am._Stop("SE_Hit", "Voice");
		Assert.Equal("BGM_Main,BGM_Keep,SE_Step", Playing());

		PlayAll(am);
		am._Stop(enumSoundType.BGM); // a type stop ignores the exclusion
		Assert.Equal("SE_Hit,SE_Step,Voice", Playing());

		PlayAll(am);
		// A batch stop without true spares the excluded BGM_Keep and Voice; with true it stops
		// them too.
		am._Stop(false);
		Assert.Equal("BGM_Keep,Voice", Playing());
		am._Stop(true);
		Assert.Equal("", Playing());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void DestroysFreeTheirSlots()
	{
		AudioManager am = Mixed();
		am._Destroy("SE_Hit");
		am._Destroy(enumSoundType.BGM);
		Assert.Equal("SE_Step,Voice", Loaded(am));
		am._Destroy(false);
		Assert.Equal("Voice", Loaded(am));
		// Freed sources are removed by the end of a frame, so the count is read after one.
		EngineHost.Frame(1f / 30f);
		Assert.Single(am.GetComponentsInChildren<AudioSource>());

		am._Destroy(true);
		Assert.Equal("", Loaded(am));
		EngineHost.Frame(1f / 30f);
		Assert.Empty(am.GetComponentsInChildren<AudioSource>());
		am._SetData("SE_Hit", enumSoundType.SE); // a freed slot is used again
		Assert.Equal("♪ SE_Hit", Capture(() => am._Play("SE_Hit")).Trim());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void FadeOutStopsTheSoundAndRestoresItsVolume()
	{
		AudioManager am = Audio();
		am._SetData("BGM_Main", enumSoundType.BGM, false, 0.8f);
		am._Play("BGM_Main");
		AudioSource s = Source("BGM_Main");
		am._StopEffect("BGM_Main", 1f);
		Run(0.5f);
		// Halfway through a 1 s fade from 0.8, the volume is near 0.4; by 1.2 s the sound is
		// stopped and back at 0.8.
		Assert.InRange(s.volume, 0.3f, 0.5f);
		Assert.True(s.isPlaying);
		Run(0.7f);
		Assert.False(s.isPlaying);
		Assert.Equal(0.8f, s.volume);

		// A fade cut short stops its sound and restores its volume: by a stop by name, by a
		// second fade, and by a batch stop or destroy that keeps the faded sound.
		am._SetData("Voice", enumSoundType.NoType, true, 0.5f);
		AudioSource v = Source("Voice");
		void Fade(string name) { am._Play(name); am._StopEffect(name, 1f); Run(0.5f); }
		Fade("BGM_Main");
		am._Stop("BGM_Main");
		am._Play("BGM_Main");
		Assert.Equal(0.8f, s.volume);
		Fade("Voice");
		am._StopEffect("BGM_Main", 1f);
		Assert.Equal((false, 0.5f), (v.isPlaying, v.volume));
		Fade("Voice");
		am._Stop(false);
		Assert.Equal((false, 0.5f), (v.isPlaying, v.volume));
		Fade("Voice");
		am._Destroy(false);
		Assert.Equal((false, 0.5f, 2f), (v.isPlaying, v.volume, am._ReturnSoundLength("Voice")));
		Assert.Empty(EngineHost.Errors);
	}
}
