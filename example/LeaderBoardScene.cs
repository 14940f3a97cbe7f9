// Host: scene 9 (leaderboard): LeaderBoardManager with its list container, row prefab, loading
// label, award sprites, the fish-record rows, the ad panel and the back button.
using UnityEngine;
using UnityEngine.UI;

public static class LeaderBoardScene
{
	public static void Create()
	{
		GameObject prefabs = Build.Prefabs();
		GameObject canvas = Build.UI("Canvas");
		Build.Analytics("LeaderBoard Scene");

		var board = new GameObject("LeaderBoardManager").AddComponent<LeaderBoardManager>();
		board.LeaderBoardContainer = Build.UI("LeaderBoardContainer", canvas);
		board.LoadingListTextinfo = Build.Text("LoadingListTextinfo", canvas, "Loading...").gameObject;
		board.Awards = new[] { Build.Sprite("Award_1"), Build.Sprite("Award_2"), Build.Sprite("Award_3") };

		GameObject leader = Build.UI("LeaderItem", prefabs);
		LeaderItem item = leader.AddComponent<LeaderItem>();
		item.Rank = Build.Text("Rank", leader);
		item.Name = Build.Text("Name", leader);
		item.Points = Build.Text("Points", leader);
		item.Flag = Build.Image("Flag", leader);
		item.Award = Build.Image("Award", leader);
		item.Award.enabled = false;
		board.LeaderItemPosition = leader;

		// One record row per fish that can hold a global record (the fish ids MainGameScript sends),
		// numbered from 1 as the server stand-in numbers its slots; the scene's fish are named.
		int[] recordFish = { 0, 4, 5, 6, 7, 8, 9, 10, 11, 14, 15, 16, 19, 20, 21, 22, 23, 24 };
		GameObject records = Build.UI("FishRecords", canvas);
		board.FishRecordsList = new LeaderBoardManager.LeaderFishRecordsList[recordFish.Length];
		for (int i = 0; i < recordFish.Length; i++)
		{
			string slot = (i + 1).ToString();
			GameObject row = Build.UI("FishRecord" + slot, records);
			if (recordFish[i] < 8) Build.Label("FishName" + slot, row, "FISH_" + recordFish[i]);
			Image flag = Build.Image("RecordFlag" + slot, row);
			flag.enabled = false;
			board.FishRecordsList[i] = new LeaderBoardManager.LeaderFishRecordsList {
				slot_id = i + 1, player_name = Build.Text("RecordName" + slot, row),
				fissh_weight = Build.Text("RecordWeight" + slot, row), Flag = flag };
		}

		board.ADPanel = Build.Panel("ADPanel", canvas, false);
		board.ADPanel.tag = "AdPanel";
		Build.Button("BackBtn", canvas, board.Back, "BACK");
	}
}
