/*
 * Plays the reel's "rolling" or "Stand_roller" animation each frame, following isRolling of the
 * scene's Human, or of humanClient when IsClient is set.
 */
using UnityEngine;

public class Kolowrotek : MonoBehaviour {



	//roll Reel animation
	public Animator Anim;
	public bool IsClient;
	public HumanClient  humanClient;

	void Start () {
	
	}

	void Update () {
		if(!IsClient)
		{
			if(FindObjectOfType<Human>().isRolling)
			{
				Anim.Play ("rolling");
			}
			else
			{
				Anim.Play ("Stand_roller");
			}
			
		}
		else
		{

			if(humanClient.isRolling)
			{
				Anim.Play ("rolling");
			}
			else
			{
				Anim.Play ("Stand_roller");
			}

		}
	}
}
