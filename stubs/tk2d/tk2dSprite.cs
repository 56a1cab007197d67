// Small working replacement for 2D Toolkit's sprites: a sprite collection by name, the shown
// sprite, scale, color and bounds; animated sprites play the clips that their scene gives them and
// report the end of a clip that plays once. Nothing is drawn.
using UnityEngine;

public class tk2dSpriteCollectionData
{
	public string[] names = new string[0];

	public int Count
	{
		get { return names.Length; }
	}
}

public class tk2dSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData collection = new tk2dSpriteCollectionData();
	public int spriteId;
	public Vector3 scale = Vector3.one;
	public Color color = Color.white;

	/// <summary>
	/// The sprite's size at scale 1.
	/// </summary>
	public Vector3 size = Vector3.one;

	public Bounds GetBounds()
	{
		return new Bounds(Vector3.zero, new Vector3(size.x * Mathf.Abs(scale.x), size.y * Mathf.Abs(scale.y), 0f));
	}

	public string CurrentSpriteName
	{
		get { return spriteId >= 0 && spriteId < collection.Count ? collection.names[spriteId] : name; }
	}
}

public class tk2dSpriteAnimationClip
{
	public string name;
	public float length;
	public bool loop;

	public tk2dSpriteAnimationClip(string name, float length, bool loop)
	{
		this.name = name;
		this.length = length;
		this.loop = loop;
	}
}

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
	public int clipId;
	public AnimationCompleteDelegate animationCompleteDelegate;

	private bool _playing;
	private float _clipTime;

	public string CurrentClipName
	{
		get { return clipId >= 0 && clipId < clips.Length ? clips[clipId].name : string.Empty; }
	}

	public int GetClipIdByName(string name)
	{
		for (int i = 0; i < clips.Length; i++)
		{
			if (clips[i].name == name)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Plays the current clip from its start.
	/// </summary>
	public void Play()
	{
		_playing = clipId >= 0 && clipId < clips.Length;
		_clipTime = 0f;
	}

	public void Play(string name)
	{
		int id = GetClipIdByName(name);
		if (id == -1)
		{
			Debug.LogWarning("Unable to find clip named '" + name + "' in library");
			return;
		}
		clipId = id;
		Play();
	}

	public void StopAndResetFrame()
	{
		_playing = false;
		_clipTime = 0f;
	}

	public void FlipX()
	{
		scale.x = -scale.x;
	}

	private void Update()
	{
		if (!_playing || clips[clipId].loop)
		{
			return;
		}
		_clipTime += Time.deltaTime;
		if (_clipTime >= clips[clipId].length)
		{
			_playing = false;
			if (animationCompleteDelegate != null)
			{
				animationCompleteDelegate(this, clipId);
			}
		}
	}
}
