using UnityEngine;
using DG.Tweening;
using I2.Loc;

/// <summary>
/// Start and Update have empty bodies, so attaching this adds no behaviour.
/// </summary>
public class UpdateUniversalColor : MonoBehaviour {
	void Start() { 
    }

    // Update is called once per frame
    void Update() {
    }
}
