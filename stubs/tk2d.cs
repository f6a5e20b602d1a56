// Stand-in for 2D Toolkit's tk2dSpriteAnimator: a clip of clipLength seconds that plays and stops.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public float clipLength = 1f;
	bool playing;
	float start;

	public bool Playing { get { return playing && Time.time - start < clipLength; } }
	public void Play() { playing = true; start = Time.time; }
	public void Stop() { playing = false; }
}
