using UnityEngine;

/// <summary>
/// Eases its camera toward a place behind and above the target, facing the way the target faces;
/// damping sets how fast it closes the gap.
/// </summary>
public class SmoothFollow2 : MonoBehaviour
{
	public Transform target;
	public float distance = 8.0f;
	public float height = 3.0f;
	public float damping = 3.0f;

	public void LateUpdate()
	{
		if(target == null)
			return;
		Vector3 wantedPosition = target.TransformPoint(new Vector3(0, height, -distance));
		transform.position = Vector3.Lerp(transform.position, wantedPosition, damping * Time.deltaTime);
		transform.rotation = target.rotation;
	}
}
