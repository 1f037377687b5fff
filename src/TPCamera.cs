using UnityEngine;

/// <summary>
/// Keeps its camera at a fixed distance behind and height above the target, facing the way the
/// target faces.
/// </summary>
public class TPCamera : MonoBehaviour
{
	public Transform target;
	public float distance = 6.0f;
	public float height = 2.5f;

	/// <summary>
	/// Uses the scene's "Main Camera", or creates one where there is none, and makes sure it
	/// carries a TPCamera.
	/// </summary>
	public static TPCamera UseExistingOrCreateNewMainCamera()
	{
		GameObject mainCamera = GameObject.Find("Main Camera");
		if(mainCamera == null)
			mainCamera = new GameObject("Main Camera");
		TPCamera tpCamera = mainCamera.GetComponent<TPCamera>();
		if(tpCamera == null)
			tpCamera = mainCamera.AddComponent<TPCamera>();
		return tpCamera;
	}

	public void LateUpdate()
	{
		// A camera created here has no target until one is set.
		if(target == null)
			return;
		transform.position = target.TransformPoint(new Vector3(0, height, -distance));
		transform.rotation = target.rotation;
	}
}
