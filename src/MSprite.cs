using UnityEngine;

/// <summary>
/// Position, scale, size, alpha and rotation of its object. width and height are the world size
/// of its sprite, scale included.
/// </summary>
public class MSprite : MonoBehaviour {

	public float x {
		get { return transform.position.x; }
		set { transform.position = new Vector3(value, transform.position.y, transform.position.z); }
	}

	public float y {
		get { return transform.position.y; }
		set { transform.position = new Vector3(transform.position.x, value, transform.position.z); }
	}

	public float scaleX {
		get { return transform.localScale.x; }
		set { transform.localScale = new Vector3(value, transform.localScale.y, transform.localScale.z); }
	}

	public float scaleY {
		get { return transform.localScale.y; }
		set { transform.localScale = new Vector3(transform.localScale.x, value, transform.localScale.z); }
	}

	public float width {
		get { return sprite == null ? 0 : sprite.rect.width / 100.0f * Mathf.Abs(transform.lossyScale.x); }
	}

	public float height {
		get { return sprite == null ? 0 : sprite.rect.height / 100.0f * Mathf.Abs(transform.lossyScale.y); }
	}

	/// <summary>
	/// The colour alpha of its sprite, or of its text where it has no sprite.
	/// </summary>
	public float alpha {
		get {
			SpriteRenderer sr = GetComponent<SpriteRenderer>();
			return sr != null ? sr.color.a : GetComponent<TextMesh>().color.a;
		}
		set {
			SpriteRenderer sr = GetComponent<SpriteRenderer>();
			if (sr != null) {
				sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, value);
			} else {
				TextMesh tm = GetComponent<TextMesh>();
				tm.color = new Color(tm.color.r, tm.color.g, tm.color.b, value);
			}
		}
	}

	/// <summary>
	/// Degrees about z.
	/// </summary>
	public float rotation {
		get { return transform.localEulerAngles.z; }
		set { transform.localEulerAngles = new Vector3(0, 0, value); }
	}

	private Sprite sprite {
		get {
			SpriteRenderer sr = GetComponent<SpriteRenderer>();
			return sr == null ? null : sr.sprite;
		}
	}
}
