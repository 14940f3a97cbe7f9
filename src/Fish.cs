using UnityEngine;

/// <summary>
/// Sits on each fish model. While hooked it keeps to the lure end ("LinePointEnd"), Deep below it,
/// facing away from the angler; once landed (isGet) it follows the lure end into the hand. Disabled
/// copies (other players' catches, the records view) stay where they are put.
/// </summary>
public class Fish : MonoBehaviour {

	public float fish_weight;
	// Set by Human while fighting; a larger value keeps the fish deeper under the lure end.
	public float Deep = 0f;
	public bool isGet = false;

	// LateUpdate, so the fish follows where Human has moved the lure end in this frame.
	void LateUpdate () {
		GameObject linepoint_ref = GameObject.Find("LinePointEnd");
		if(linepoint_ref == null) return;

		if(isGet)
		{
			// Landed: hangs from the lure end as Human carries it into the left hand, held the
			// same way other players see it (HumanClient.ShowCoughtFish).
			transform.position = linepoint_ref.transform.position;
			transform.localEulerAngles = new Vector3(90, 0, 0);
			return;
		}

		transform.position = linepoint_ref.transform.position - Vector3.up * Deep;

		Human human = FindObjectOfType<Human>();
		if(human != null)
		{
			// Faces away from the angler, measured flat, as a fish pulling against the line.
			Vector3 away = transform.position - human.transform.position;
			away.y = 0f;
			if(away != Vector3.zero)
			{
				transform.LookAt(transform.position + away);
			}
		}
	}

	public void PlayOnHook()
	{
		Animator anim = GetComponent<Animator>();
		if(anim != null)
		{
			anim.Play("OnHook");
		}
	}
}
