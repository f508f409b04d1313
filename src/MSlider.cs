/*
 * Implements a fill-bar slider. It crops its fill sprite to a fraction of its full pixel width and
 * moves an optional thumb to the end of the fill. The value property sets the fraction from code.
 * Dragging computes the fraction from the pointer offset relative to the slider's screen position,
 * updates the thumb and the edge arrows, and notifies onUpdate. Both paths replace the fill with a
 * newly created cropped Sprite and destroy the previous crop.
 */
using UnityEngine;

public class MSlider : MUIComponent {
    public delegate void Func(MSlider target);
    public Func onUpdate;
    public SpriteRenderer fill, point, leftarrow, rightarrow;
    public bool is_touchable, is_vertical;
    /// <summary>
    /// Only values above zero are applied in Awake, so both the default of -1 and zero leave the
    /// slider unset.
    /// </summary>
    public float DefaultValue = -1;

    private Transform pointT;
    private float fillWidth,fillHeight;
    private float _value;
    // The last cropped fill this slider made; each new crop destroys it.
    private Sprite fillSprite;

    void Awake () {
        OnInit ();
        if (GetComponent<Renderer>() != null) {
            // The fill is drawn one sorting order above the slider's own renderer.
            fill.GetComponent<Renderer>().sortingLayerName = GetComponent<Renderer>().sortingLayerName;
            fill.GetComponent<Renderer>().sortingOrder = GetComponent<Renderer>().sortingOrder + 1;
        }
        // The full fill size is read before any crop replaces fill.sprite, and every later crop
        // and thumb position is measured against it.
        fillWidth = fill.sprite.rect.width;
        fillHeight = fill.sprite.rect.height;
        if (point != null) pointT = point.transform;
        if(DefaultValue>0){
           value = DefaultValue;
       }
	}

    public float value {
        get{return _value;}
        set{
            _value = value;
            // The crop width is never below 1 pixel. A pivot x of 0.5/value places the pivot at
            // half the full width from the left, so the cropped fill stays left-aligned. With
            // fillWidth 200 and value 0.25 the rect is 50 wide and the pivot is 2.0, which is 100
            // px. The thumb moves to (50-100)/100 = -0.5. onUpdate is not called here.
            Rect rFill = new Rect(0, 0, Mathf.Max(1, _value * fillWidth), fillHeight);
            if(point!=null){pointT.localPosition = new Vector2((rFill.xMax - fillWidth * 0.5f)/100.0f,0);}
            Destroy(fillSprite);
            fill.sprite = fillSprite = Sprite.Create(fill.sprite.texture,
                                        rFill,
                                        new Vector2(_value>0?0.5f / _value:0,0.5f));
        }
    }

    void OnMouseDrag() {
            if(fill!=null && is_touchable){
                Vector3 pos = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
                if(!is_vertical){
                    float maxPos = fillWidth * 0.5f;
                    // The pointer offset is divided by the world scale and the application scale
                    // factor, then clamped to ±half the width. With fillWidth 200 and delta -40,
                    // vpos is 60 and value is 0.3.
                    float delta = Mathf.Min (maxPos, Mathf.Max (-maxPos, pos.x / transform.lossyScale.x / MApplication.instance.scaleFactor));
                    float vpos = Mathf.Max (1, maxPos + delta);
                    
                    _value = Mathf.Max (0, Mathf.Min (1, (maxPos + delta) / fillWidth));

                    Rect rFill = new Rect (0, 0, vpos, fillHeight);  
                    if(point!=null){
                        // Letting p be 0.4 of the thumb's pixel width, the thumb is held at least
                        // p from each end of the fill. Near the left end it sits at p, near the
                        // right end at fillWidth - p, and anywhere else at the fill's end.
                        if(Mathf.Abs(rFill.xMax-fillWidth) >= fillWidth*(1-point.sprite.rect.width*0.4f/fillWidth))
                            point.transform.localPosition = new Vector3((fillWidth*point.sprite.rect.width*0.4f/fillWidth - fillWidth * 0.5f)/100.0f,0);
                        else if(Mathf.Abs(rFill.xMax-fillWidth) <= fillWidth*point.sprite.rect.width*0.4f/fillWidth)
                            point.transform.localPosition = new Vector3((fillWidth*(1-point.sprite.rect.width*0.4f/fillWidth) - fillWidth * 0.5f)/100.0f,0);
                        else
                            point.transform.localPosition = new Vector3((rFill.xMax - fillWidth * 0.5f)/100.0f,0);
                    }

                    // The arrows change only when both are assigned. The left arrow hides at a
                    // value of 0.01 or below, and the right arrow hides at 0.999 or above.
                    if(leftarrow != null && rightarrow != null && _value <= 0.01f)
                    {
                        leftarrow.enabled = false;
                        rightarrow.enabled = true;
                    }
                    else if(leftarrow != null && rightarrow != null && _value >= 0.999f )
                    {
                        leftarrow.enabled = true;
                        rightarrow.enabled = false;
                    }
                    else if(leftarrow != null && rightarrow != null)
                    {
                        leftarrow.enabled = true;
                        rightarrow.enabled = true;
                    }

                    Destroy(fillSprite);
                    fill.sprite = fillSprite = Sprite.Create(fill.sprite.texture,
                                                rFill,
                                                new Vector2 (maxPos / vpos, 0.5f));
                }else{
                    // The vertical branch reads the pointer's y offset and moves the thumb along
                    // y. It still crops along the fill's width.
                    float maxPos = fillWidth * 0.5f;
                    float delta = Mathf.Min(maxPos, Mathf.Max(-maxPos, pos.y / transform.lossyScale.y / MApplication.instance.scaleFactor));
                    float vpos = Mathf.Max(1, maxPos + delta);
                    _value = Mathf.Max(0, Mathf.Min(1, (maxPos + delta) / fillWidth));
                    
                    Rect rFill = new Rect(0, 0, vpos,  fillHeight);  
                    if(point!=null)point.transform.localPosition = new Vector3(0,(rFill.xMax - fillWidth * 0.5f)/100.0f);
                    
                    Destroy(fillSprite);
                    fill.sprite = fillSprite = Sprite.Create(fill.sprite.texture,
                                                rFill,
                                                new Vector2(maxPos / vpos, 0.5f));
                }

            // Fires only for drag updates that reach this point, that is, when fill is set and the
            // slider is touchable.
            if(onUpdate != null)
	            onUpdate(this);
        }
    }

}
