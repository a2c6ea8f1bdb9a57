using UnityEngine;

public class WheelCollision : MonoBehaviour {
	private bool isEmpty = false;     /// Whether the next frame reads an OnTrigger, or not
	public bool onGround = false; /* Set if on layer GROUND */
	public bool isOverRail = false;       /* Set if colliding with trigger on this wheel, and it is above the rail */
	public bool isOnManualPad = false; /* Set if on layer MANUALPAD */
	public int lastCollisionLayer = 0;

	/// <summary>
	/// Trigger callbacks run after FixedUpdate, so this reads what the previous physics step
	/// reported and then clears it for the next one.
	/// </summary>
	private void FixedUpdate() {
		if (isEmpty) {
			if (onGround || isOverRail || isOnManualPad) {
				onGround = false;
				isOverRail = false;
				isOnManualPad = false;
			}
		}
		else if (!isEmpty) {
			if (!onGround && lastCollisionLayer != 9) { // if not on ground and not a rail, then set on ground (set manual pad where applicable)
				isOverRail = false; // off the rail, even with no empty step between
				if (lastCollisionLayer == 18) { // LayerMask 9: Rail,  LayerMask 18: ManualPad
					onGround = true; isOnManualPad = true;
				}
				else {
					onGround = true; isOnManualPad = false;
				}
			}
			else if (lastCollisionLayer == 9) {
				isOverRail = true;
				onGround = false; isOnManualPad = false; // holding onto the rail at this point
			}
		}
		isEmpty = true; // start assuming we aren't hitting anything
    }
	private void OnTriggerStay(Collider other) {      /* The wheels are colliders and also are triggers! detect ground here too  */
		if (other.gameObject.layer != 0) {      /* LayerMask 0: Default*/

			// With several overlapping colliders, only the layer from whichever callback runs last
			// in the step is kept.
			lastCollisionLayer = other.gameObject.layer;
			isEmpty = false; // we AREN'T hitting nothing
		}
		
	}
}
