/*
 * Shows a value from 0 to 1 as the scale of a sprite along one axis. Awake finds the sprite on the
 * target object or on this one. SetValue clamps the value and rescales at once, mapping 0 to
 * scaleEmpty and 1 to scaleFull.
 */
using UnityEngine;

public class clMenuGauge : MonoBehaviour
{

    public GameObject target;

    public GAUGE_TYPE gaugeType;

    public float value;

    public float scaleFull = 1.0f;
    public float scaleEmpty = 0.0f;

    private SpriteRenderer sprite;

	// Use this for initialization
	void Awake ()
    {

        sprite = (target == null) ? gameObject.GetComponent<SpriteRenderer>() : target.GetComponent<SpriteRenderer>();

        if (sprite == null)
        {
            Debug.Log("ERROR: No target sprite assigned, or the gameobject does not have a sprite renderer component!");
            return;
        }



	}
	
    private void UpdateGauge()
    {
        // Linear mapping: for example, scaleEmpty 0, scaleFull 2 and value 0.25 give 0.5, while
        // the other two axes keep their current scale.
        float newScale = Mathf.Lerp(scaleEmpty, scaleFull, value);

        switch(gaugeType)
        {
            case GAUGE_TYPE.HORIZONTAL  : sprite.transform.localScale = new Vector3(newScale, sprite.transform.localScale.y, sprite.transform.localScale.z); break;
            case GAUGE_TYPE.VERTICAL    : sprite.transform.localScale = new Vector3(sprite.transform.localScale.x, newScale, sprite.transform.localScale.z); break;
        }
    }

    public void SetValue(float val)
    {
        if (val > 1.0f) value = 1.0f;
        else if (val < 0.0f) value = 0.0f;
        else value = val;

        UpdateGauge();
    }


    public enum GAUGE_TYPE
    {
        HORIZONTAL,
        VERTICAL
    }


    public bool debugPingPongValue;
}
