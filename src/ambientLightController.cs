/*
 * Pushes the inspector's ambient light and fog settings into RenderSettings. With
 * ExecuteInEditMode, every Update reapplies any setting that differs, in the editor as well as in
 * play.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class ambientLightController : MonoBehaviour {

    public Color ambientLightColor;
    public Color fogColor;
    public bool fogEnabled;
    public float fogStrength;
	// Use this for initialization
	void Start () {
        // Start turns fog on and sets exponential mode whatever fogEnabled says; the first Update
        // then sets fog to fogEnabled.
        RenderSettings.ambientLight = ambientLightColor;
        RenderSettings.fogColor = fogColor;
        RenderSettings.fog = true;
        RenderSettings.fogMode = FogMode.Exponential;
        RenderSettings.fogDensity = fogStrength;
    }
	
	// Update is called once per frame
	void Update () {
        if (RenderSettings.ambientLight != ambientLightColor)
        {
            RenderSettings.ambientLight = ambientLightColor;
        }

        if (RenderSettings.fogColor != fogColor)
        {
            RenderSettings.fogColor = fogColor;
        }

        if (RenderSettings.fog != fogEnabled)
        {
            RenderSettings.fog = fogEnabled;
        }

        if (RenderSettings.fogDensity != fogStrength)
        {
            RenderSettings.fogDensity = fogStrength;
        }
    }
}
