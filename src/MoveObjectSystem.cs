/*
 * Moves this object through a chain of target transforms, turning smoothly toward the current
 * target and stepping forward along its own facing; within 0.5 units it picks the next target, in
 * order or at random, and plays the attached audio.
 */
using UnityEngine;

public class MoveObjectSystem : MonoBehaviour {
	
	public Transform[] PointsDst;
	public bool RandomMove;
	public float Speed = 1f;
	public float RotateSpeed = 1f;
	
	private int CurrentPointIndex = 0;
	
	private Vector3 DstPosition;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		DstPosition = PointsDst[CurrentPointIndex].position;
		
		Quaternion rotation = Quaternion.LookRotation(DstPosition - transform.position, Vector3.up);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * RotateSpeed);
		
		transform.Translate(Vector3.forward * (Time.deltaTime * Speed));
		
		if (Vector3.Distance(DstPosition, transform.position) < 0.5f)
		{	
			if (!RandomMove)
			{
				// With three points, index 2 becomes 3 here and the next check wraps it to 0.
				if (CurrentPointIndex < PointsDst.Length)
				{
					CurrentPointIndex++;	
				}	
				
				if (CurrentPointIndex == PointsDst.Length)
				{
					CurrentPointIndex = 0;
				}
			}
			else
			{
				int randomIndex = Random.Range(0, PointsDst.Length);
				
				// Drawing the current index again bumps it by one instead, so with two or more
				// points the new target always differs.
				if (randomIndex == CurrentPointIndex)
				{
					CurrentPointIndex = (CurrentPointIndex + 1) % PointsDst.Length;	
				}
				else
				{
					CurrentPointIndex = randomIndex;	
				}
			}
			
			audio.Play();
		}
		
	}
}
