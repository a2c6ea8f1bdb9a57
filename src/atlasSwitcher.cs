/*
 * Declares a static Instance field and inspector settings that pair a reference atlas and font
 * with SD and HD names; Awake has no body.
 */
using UnityEngine;
using Prime31;

public class atlasSwitcher : MonoBehaviour {

	public static atlasSwitcher Instance = null;

	public bool disableInEditor;

    public UIAtlas ReferenceAtlas = null;
    public string SDAtlasName;
    public string HDAtlasName;

    public UIFont ReferenceFont = null;
    public string SDFontName;
    public string HDFontName;

    private UIAtlas ReplacementAtlas = null;
    private UIFont ReplacementFont = null;


    void Awake()
    {
        
    }
}
