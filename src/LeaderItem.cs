/*
 * Holds the name, flag, rank, points and award widgets of one leaderboard row.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderItem : MonoBehaviour {

	public Text Name;
	public Image Flag;
	public Text Rank;
	public Text Points;

	public Image Award;
	void Start () {
	
	}
	
	void Update () {
	
	}
}
