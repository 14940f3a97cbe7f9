// Host: scene 0 (start) as the Unity scene holds it: Store, StartSceneScript with its stats texts
// and buttons, LanguageManager with the five language files and translated labels, a news label,
// the swaying title, analytics and the ad listener.
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class StartScene
{
	public static readonly string[] LanguageNames = { "English", "Polski", "Русский", "Deutsch", "Français" };

	public static void Create()
	{
		GameObject prefabs = Build.Prefabs();
		Store store = GameData.AddStore(new GameObject("Store"), prefabs);
		GameObject canvas = Build.UI("Canvas");

		Build.Analytics("Start Scene");
		new GameObject("AdmobAdListener").AddComponent<AdmobAdListener>();
		new GameObject("Title").AddComponent<Title>();

		var start = new GameObject("StartSceneScript").AddComponent<StartSceneScript>();
		start.StoreScript = store;
		GameObject stats = Build.UI("Stats", canvas);
		start.StartLevelTxt = Build.Text("StartLevelTxt", stats);
		start.StartExpTxt = Build.Text("StartExpTxt", stats);
		start.StartFishTxt = Build.Text("StartFishTxt", stats);
		start.StartFishWeightTxt = Build.Text("StartFishWeightTxt", stats);
		start.StartPointsTxt = Build.Text("StartPointsTxt", stats);

		Build.Button("PlayAlexBtn", canvas, () => start.Play("ALEX"), "PLAY");
		Build.Button("PlayMariettaBtn", canvas, () => start.Play("MARIETTA"), "PLAY");
		Build.Button("RestoreBtn", canvas, start.Restore, "RESTORE");
		Build.Button("RateBtn", canvas, start.Rate, "RATE");
		Build.Button("QuitBtn", canvas, start.QuiteGame, "QUIT");
		Build.Button("LeaderBoardBtn", canvas, start.LoadLeaderBoardScene, "LEADERBOARD");

		// The more-games button carries a news label that goes once the button has been seen.
		Button more = Build.Button("MoreGamesBtn", canvas, null, "MORE_GAMES");
		NewsIcon news = more.gameObject.AddComponent<NewsIcon>();
		news.NewsId = 1;
		news.NewsLabel = Build.Text("NewsLabel", more.gameObject, "NEW").gameObject;
		more.onClick.AddListener(start.MoreGamesBtn);
		more.onClick.AddListener(news.SetStatusSee);

		var languages = new GameObject("LanguageManager").AddComponent<LanguageManager>();
		Button languageBtn = Build.Button("LanguageBtn", canvas, languages.ChangeLanguageButton);
		languages.ButtonLanguageImage = languageBtn.GetComponent<Image>();
		languages.ButtonLanguageName = Build.Text("LanguageName", languageBtn.gameObject);
		languages.LangName = LanguageNames;
		languages.LangIcons = new Sprite[LanguageNames.Length];
		for (int i = 0; i < LanguageNames.Length; i++)
		{
			languages.LangIcons[i] = Build.Sprite("Lang_" + i);
			languages.languageFiles.Add(Build.TextAsset(Path.Combine(Build.RepoRoot(), "src", "Languages", i + ".xml")));
		}
	}
}
