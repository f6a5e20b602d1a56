/*
 * Builds small object trees by hand to check four visual helpers: render queues on meshes and
 * particle layers, a sound per particle collision, random switching among prefixed sprites, and
 * sprite animations that hide their renderers when done. Child and Mesh make named objects under
 * an optional parent. The helpers are added inside EngineHost.Build, with their private settings
 * set by field name through Scenes.Set in the same call. Results are read afterwards or after Run
 * frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The visual helpers, built as a scene holds them.</summary>
public class VisualTests : HostTest
{
	static GameObject Child(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	static MeshRenderer Mesh(string name, GameObject parent) { return Child(name, parent).AddComponent<MeshRenderer>(); }

	[Fact]
	public void RenderQueuesAreSetOnTheObjectItsChildrenAndParticles()
	{
		MeshRenderer front = null, child = null, grandchild = null, back = null, plain = null, p1 = null, p2 = null, hidden = null, p4 = null;
		ParticleLayer layer = null, sorted = null;
		EngineHost.Build(() =>
		{
			front = Mesh("Front", null);
			// A child with no renderer must be passed over without error.
			Child("NoRenderer", front.gameObject);
			child = Mesh("Child", front.gameObject);
			grandchild = Mesh("Grandchild", child.gameObject);
			// Flomt sets 4000 on Front's material and on its direct child's, while the grandchild
			// keeps the default 2000 shared queue, so only one level of children is reached.
			front.gameObject.AddComponent<NGUI_Render>().RenderType = EnumRenderType.Flomt;
			back = Mesh("Back", null);
			// Back gives -4000; Plain, left at the default type, keeps 2000.
			back.gameObject.AddComponent<NGUI_Render>().RenderType = EnumRenderType.Back;
			plain = Mesh("Plain", null);
			plain.gameObject.AddComponent<NGUI_Render>();

			layer = Child("Particles", null).AddComponent<ParticleLayer>();
			p1 = Mesh("P1", layer.gameObject);
			p2 = Mesh("P2", layer.gameObject);
			hidden = Mesh("P3", layer.gameObject);
			foreach (MeshRenderer r in new[] { p1, p2, hidden }) r.gameObject.AddComponent<ParticleSystem>();
			hidden.gameObject.SetActive(false);
			sorted = Child("Sorted", null).AddComponent<ParticleLayer>();
			Scenes.Set(sorted, "SortingLayerON", true);
			(p4 = Mesh("P4", sorted.gameObject)).gameObject.AddComponent<ParticleSystem>();
		});
		Assert.Equal(4000, front.material.renderQueue);
		Assert.Equal(4000, child.material.renderQueue);
		Assert.Equal(2000, grandchild.sharedMaterial.renderQueue);
		Assert.Equal(-4000, back.material.renderQueue);
		Assert.Equal(2000, plain.sharedMaterial.renderQueue);

		p1.sortingOrder = 7;
		// set_Layer(5) puts 3000 + 5 = 3005 on each active particle's shared material and resets
		// sortingOrder from 7 to 0; the inactive P3 keeps 2000.
		layer.set_Layer(5);
		Assert.Equal(3005, p1.sharedMaterial.renderQueue);
		Assert.Equal(3005, p2.sharedMaterial.renderQueue);
		Assert.Equal(0, p1.sortingOrder);
		Assert.Equal(2000, hidden.sharedMaterial.renderQueue);
		// With SortingLayerON, the same 3000 + 2 goes into sortingOrder instead, giving 3002.
		sorted.set_Layer(2);
		Assert.Equal(3002, p4.sortingOrder);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ParticleHitPlaysItsSoundEachTime()
	{
		GameObject go = Child("Sparks", null);
		OnParticleCollision_PlaySound hit = go.AddComponent<OnParticleCollision_PlaySound>();
		AudioSource source = go.GetComponent<AudioSource>();
		source.clip = AudioClip.Create("SE_Hit", 22050, 1, 44100, false);
		Scenes.Set(hit, "AudioS", source);
		// Each collision message must play the clip once, so two messages give two log lines.
		string log = Capture(() => { go.SendMessage("OnParticleCollision"); go.SendMessage("OnParticleCollision"); });
		Assert.Equal("♪ SE_Hit\n♪ SE_Hit\n", log.Replace("\r", ""));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void SpritesSwitchAmongThePrefixedOnesUnlessPausedOrUnprefixed()
	{
		UIAtlas atlas = Child("Atlas", null).AddComponent<UIAtlas>();
		// Only names starting with the eye_ prefix qualify, so mouth_1 must never be shown.
		foreach (string n in new[] { "eye_2", "mouth_1", "eye_1" }) atlas.spriteList.Add(new UISpriteData { name = n });
		RandomSpriteChange blink = null, plain = null;
		EngineHost.Build(() =>
		{
			blink = Child("Eyes", null).AddComponent<RandomSpriteChange>();
			Scenes.Set(blink, "SwitchTime", 0.5f);
			Scenes.Set(blink, "OneSpriteName", "eye_");
			plain = Child("Plain", null).AddComponent<RandomSpriteChange>();
			Scenes.Set(plain, "SwitchTime", 0.5f);
		});
		UISprite eyes = blink.GetComponent<UISprite>(), other = plain.GetComponent<UISprite>();
		eyes.atlas = other.atlas = atlas;
		eyes.spriteName = other.spriteName = "start";
		// A fixed seed keeps the random choices the same on every run.
		UnityEngine.Random.seed = 3;
		HashSet<string> seen = new HashSet<string>();
		// 300 frames of 1/30 s are 10 s, or twenty 0.5 s periods; Plain, with no prefix, must keep
		// its start sprite throughout.
		for (int i = 0; i < 300; i++) { Run(1f / 30f); seen.Add(eyes.spriteName); }
		Assert.Equal(new HashSet<string> { "start", "eye_1", "eye_2" }, seen);
		Assert.Equal("start", other.spriteName);

		blink.Pause();
		string paused = eyes.spriteName;
		for (int i = 0; i < 90; i++) { Run(1f / 30f); Assert.Equal(paused, eyes.spriteName); }
		blink.Play();
		seen.Clear();
		for (int i = 0; i < 150; i++) { Run(1f / 30f); seen.Add(eyes.spriteName); }
		// After Play, 150 more frames must show exactly two names, so switching has resumed.
		Assert.Equal(2, seen.Count);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void SpriteAnimationHidesItsRendererWhenDoneUnlessKept()
	{
		tk2dSpriteAnimator[] anims = new tk2dSpriteAnimator[2];
		MeshRenderer[] meshes = new MeshRenderer[2];
		Animation_SpriteAnimation player = null;
		EngineHost.Build(() =>
		{
			GameObject go = Child("Effects", null);
			for (int i = 0; i < 2; i++)
			{
				meshes[i] = Mesh("Anim" + i, go);
				anims[i] = meshes[i].gameObject.AddComponent<tk2dSpriteAnimator>();
			}
			player = go.AddComponent<Animation_SpriteAnimation>();
			// Index i of objViewFlg goes with tk2SpAmS[i]; true keeps that renderer shown after
			// the animation ends.
			Scenes.Set(player, "tk2SpAmS", new[] { null, anims[0], anims[1] }); // an empty place first
			Scenes.Set(player, "objViewFlg", new[] { false, false, true });
			go.SendMessage("OnValidate"); // the editor builds Mesh_r
		});
		// Anim0, not kept, starts hidden; Anim1 starts shown.
		Assert.False(meshes[0].enabled);
		Assert.True(meshes[1].enabled);

		// Index 0, the null place, and index 3 must be ignored without error; 1 and 2 start both
		// animations.
		player.tk2d_SpriteAnimationPlay(0);
		player.tk2d_SpriteAnimationPlay(1);
		player.tk2d_SpriteAnimationPlay(2);
		player.tk2d_SpriteAnimationPlay(3); // no such animation
		Run(0.5f);
		Assert.True(meshes[0].enabled && anims[0].Playing);
		// By about 1.1 s both have ended: Anim0's renderer is hidden again and Anim1's stays
		// enabled.
		Run(0.6f);
		Assert.False(meshes[0].enabled || anims[0].Playing || anims[1].Playing);
		Assert.True(meshes[1].enabled);
		Assert.Empty(EngineHost.Errors);
	}
}
