using UnityEngine;

/// <summary>
/// Grenade button. A shadow shrinks as it recharges, and the grenade fires only while shadowValue
/// is at or below 0.001.
/// </summary>
public class GranadeScript : MonoBehaviour {

	public GameObject GranadePlate;
	public GameObject GranadeLabel;
    public SpriteRenderer Shadow;
    private float ShadowWidth;
    private float ShadowHeight;

    private float shadowValue = 1f;
    // The last cropped shadow this button made; each new crop destroys it.
    private Sprite shadowSprite;

	// Use this for initialization
	void Start () {

        ShadowWidth = Shadow.sprite.rect.width;
        ShadowHeight = Shadow.sprite.rect.height;
    }

	// Update is called once per frame
	void Update () {
        if (MApplication.instance.pause)
            return;
        // Drops 0.002 per frame, so a full recharge takes about 500 frames and depends on frame
        // rate. The height never drops below 1 pixel.
        if (shadowValue >= 0.001f)
        {
            shadowValue -= 0.002f;
            Rect newShadow = new Rect( 0f, 0f, ShadowWidth, Mathf.Max(1f, shadowValue * ShadowHeight));
            // A pivot of half the full height over the rect's height keeps the pivot on the
            // texture's original centre row, so the shadow shrinks from the top. For example, at
            // 0.5 the pivot is 1.0, the top of the half-height rect.
            Destroy(shadowSprite);
            Shadow.sprite = shadowSprite = Sprite.Create(Shadow.sprite.texture, newShadow, new Vector2(0.5f, 0.5f * ShadowHeight / newShadow.height));
        }
    }

    /// <summary>
    /// Puts the button straight into the ready state.
    /// </summary>
    public void ReloadGranade()
    {
        shadowValue = 0.001f;
        Rect newShadow = new Rect(0f, 0f, ShadowWidth, Mathf.Max(1f, shadowValue * ShadowHeight));
        Destroy(shadowSprite);
        Shadow.sprite = shadowSprite = Sprite.Create(Shadow.sprite.texture, newShadow, new Vector2(0.5f, 0.5f * ShadowHeight / newShadow.height));
    }

	void OnMouseDown() {
        if (MApplication.instance.pause)
            return;
        if (shadowValue <= 0.001f)
        {
            GameObject.Find("shot6").GetComponent<MSound>().play();
            // Each bird is set to one life before the tap, so every bird scores in full. Every
            // "bird"-tagged object needs a BirdScript.
            foreach (GameObject bird in GameObject.FindGameObjectsWithTag("bird"))
            {
                bird.GetComponent<BirdScript>().lifes = 1;
                bird.GetComponent<BirdScript>().OnBirdMouseDownHandler();
            }
            // Starts a new recharge from a full shadow.
            shadowValue = 1f;
        }
	}
}
