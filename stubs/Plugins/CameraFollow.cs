// Stand-ins for the SmoothFollow and SmoothLookAt camera scripts: in LateUpdate the first keeps the camera
// behind and above its target, the second turns the camera toward its target.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10f;
	public float height = 5f;
	public float heightDamping = 2f;
	public float rotationDamping = 3f;

	void LateUpdate()
	{
		if (target == null)
			return;
		float angle = Mathf.LerpAngle(transform.eulerAngles.y, target.eulerAngles.y, rotationDamping * Time.deltaTime);
		float y = Mathf.Lerp(transform.position.y, target.position.y + height, heightDamping * Time.deltaTime);
		Vector3 position = target.position - Quaternion.Euler(0f, angle, 0f) * Vector3.forward * distance;
		position.y = y;
		transform.position = position;
		transform.LookAt(target);
	}
}

public class SmoothLookAt : MonoBehaviour
{
	public Transform target;
	public float damping = 6f;

	void LateUpdate()
	{
		if (target == null)
			return;
		Vector3 toTarget = target.position - transform.position;
		if (toTarget == Vector3.zero)
			return;
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(toTarget), damping * Time.deltaTime);
	}
}
