/*
 * Makes a visible wheel follow its WheelCollider each frame: it places the wheel at the suspension
 * contact point, turns it for steering and spin, and drops a skid prefab on strong sideways slip.
 */
using UnityEngine;

public class WheelAlignment_Script : MonoBehaviour {

	public WheelCollider CorrespondingCollider;
	public GameObject SlipPrefab;

	float RotationValue = 0.0f;

	// Update is called once per frame
	public virtual void Update () {
	
		RaycastHit hit = new RaycastHit ();
		Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint (CorrespondingCollider.center);
		// The ray reaches suspension travel plus radius. On a hit, the wheel sits one radius above
		// the ground; otherwise it hangs at full extension.
		if (Physics.Raycast (ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit, (CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius))) {
			
			transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius); 
		
		} else { 
		
			transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance); 
		}
		
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler (RotationValue, CorrespondingCollider.steerAngle, 0); 
		// rpm × 6 gives degrees per second, since one revolution is 360 degrees and a minute has
		// 60 seconds.
		RotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;
		
		//Skidmarks handling
		WheelHit CorrespondingGroundHit = new WheelHit();
		CorrespondingCollider.GetGroundHit (out CorrespondingGroundHit);
		// A new prefab is spawned every frame while slip exceeds 2; a null SlipPrefab skips
		// spawning.
		if (Mathf.Abs (CorrespondingGroundHit.sidewaysSlip) > 2.0f && SlipPrefab) {
			Instantiate(SlipPrefab, CorrespondingGroundHit.point, Quaternion.identity);
		}
			
		
	}
}
