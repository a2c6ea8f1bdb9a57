/*
 * Swaps the target sprite's name on NGUI press events, using downName while held and upName once
 * released.
 */
using UnityEngine;

public class backgroundSwitch : MonoBehaviour {
    public UISprite backgroundSprite;
    public string upName;
    public string downName;
	// Use this for initialization
	void Start () {
	
	}

    void OnPress(bool isPressed)
    {
        if (isPressed)
            backgroundSprite.spriteName = downName;
        else
            backgroundSprite.spriteName = upName;
    }
}
