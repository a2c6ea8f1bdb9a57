using UnityEngine;
using CatchCo;

public class bikeColorwayButton : MonoBehaviour {
    public BikeColorway colorway;
    public BikeColorController colorController;

    // Use this for initialization
    void Start() {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Lets the inspector trigger the same apply-and-save as an NGUI click.
    /// </summary>
    [ExposeMethodInEditor]
    public void ManualUpdate()
    {
        OnClick();
    }

    void OnClick()
    {
        colorController.ApplyColorAndSave(colorway);
    }
}
