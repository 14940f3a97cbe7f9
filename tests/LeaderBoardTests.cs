// Tests: scene 9 (leaderboard), job 22, through the host's scene builder and the server stand-in.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LeaderBoardTests : GameTest
{
	[Fact]
	public void Job22_PlayersAreListedByRankAndFishRecordsBySlot()
	{
		OpenMenu();
		Assert.True(Until(() => PlayerPrefs.GetInt("USER_ID", -1) != -1));
		int id = PlayerPrefs.GetInt("USER_ID");
		string name = PlayerPrefs.GetString("USER_NAME");
		// A pike of 3.5 kg landed in a fishing scene is the record of fish 5 (slot 3 of the record list).
		Post(ServerBase, "LeaderBoard", ("QUERY", "SET_FISHRECORDS"), ("FISH_ID", "5"), ("FISH_WEIGHT", "3.5"), ("USER_ID", id.ToString()));

		Load(9);
		Assert.True(Until(() => !Obj("LoadingListTextinfo").activeSelf));
		LeaderItem[] rows = Object.FindObjectsOfType<LeaderItem>();
		Assert.Equal(Enumerable.Range(1, rows.Length).Select(r => r.ToString()), rows.Select(r => r.Rank.text));
		Assert.Equal(rows.Select(r => int.Parse(r.Points.text)).OrderByDescending(p => p), rows.Select(r => int.Parse(r.Points.text)));
		Assert.True(rows[0].Award.enabled);
		Assert.All(rows.Skip(3), r => Assert.False(r.Award.enabled));
		Assert.Single(rows, r => r.Name.color == Color.green);
		Assert.Contains(rows, r => r.Name.color == Color.green && r.Name.text == name);
		Assert.All(rows, r => Assert.Equal("PL", r.Flag.sprite.name));

		Assert.True(Until(() => Text("RecordWeight3") != ""));
		Assert.Equal(name, Text("RecordName3"));
		Assert.Equal("3.5 kg", Text("RecordWeight3"));
		Assert.True(Get<Image>("RecordFlag3").enabled);
		Assert.Equal(Color.green, Get<Text>("RecordName3").color);

		Click("BackBtn");
		Player.Frame();
		Assert.Equal(0, Player.LoadedLevel);
	}
}
