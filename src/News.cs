using UnityEngine;

public class News : MonoBehaviour
{
	private tk2dSprite _sprite;

	// Use this for initialization
	private void Start()
	{
		_sprite = GetComponent<tk2dSprite>();

		if (_sprite.collection.Count <= 0)
		{
			return;
		}

		// Shows the next sprite after the one stored last time and wraps to 0. A first run reads
		// -1 and gets 0; with three sprites, stored 2 becomes 0.
		int prevNewsId = PlayerPrefs.GetInt("LastNewsID", -1);
		int newNewsId = prevNewsId + 1;
		if (newNewsId >= _sprite.collection.Count)
		{
			newNewsId = 0;
		}

		_sprite.spriteId = newNewsId;
		PlayerPrefs.SetInt("LastNewsID", newNewsId);
	}
}
