using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Announces other players' catches: each item, made from NotificationItem, shows the country's flag
/// and "player: fish kg"; its NotyficationItemFadeOut fades and removes it. Items stack downward
/// like the chat's notifications.
/// </summary>
public class FishNotyfication : MonoBehaviour {

	public GameObject NotyfiFishPanel;
	// Prefab: one Image (the flag), one Text (the message) and NotyficationItemFadeOut.
	public GameObject NotificationItem;
	private List<GameObject> ListNotyfication = new List<GameObject>();

	// Re-lays out the items every physics step so gaps left by faded-out ones close up.
	void FixedUpdate () {
		if(ListNotyfication.Count > 0)
		{
			SetupNewList();
		}
	}

	public void AddFishNotyfication(string player_name, string country, int fish_id, string fish_weight)
	{
		GameObject obj = (GameObject)Instantiate(NotificationItem, Vector3.zero, Quaternion.identity);
		obj.transform.SetParent(NotyfiFishPanel.transform);
		obj.GetComponent<RectTransform>().sizeDelta = NotificationItem.GetComponent<RectTransform>().sizeDelta;
		obj.GetComponent<RectTransform>().localScale = Vector3.one;

		Image[] images = obj.transform.GetComponentsInChildren<Image>();
		if(images.Length > 0)
		{
			images[0].sprite = Resources.Load<Sprite>(country);
		}
		Text[] texts = obj.transform.GetComponentsInChildren<Text>();
		if(texts.Length > 0)
		{
			texts[0].text = player_name + ": " + GetFishName(fish_id) + " " + fish_weight + " kg";
		}

		SetupNewList();
	}

	string GetFishName(int fish_id)
	{
		Store store = FindObjectOfType<Store>();
		if(store == null || store.GetFishData(fish_id) == null) return string.Empty;
		if(LanguageManager.Instance != null)
		{
			return LanguageManager.Instance.GetText(store.GetFishData(fish_id).LanguageKey);
		}
		return store.GetFishData(fish_id).name_en;
	}

	public void SetupNewList()
	{
		ListNotyfication.Clear();
		NotyficationItemFadeOut[] notyfications = NotyfiFishPanel.transform.GetComponentsInChildren<NotyficationItemFadeOut>();

		for(int i = 0; i < notyfications.Length; i++)
		{
			ListNotyfication.Add(notyfications[i].gameObject);
		}

		for(int i = 0; i < ListNotyfication.Count; i++)
		{
			// Stacks items downward by their own height: with height 30 they sit at y -30, -60, -90.
			RectTransform rect = ListNotyfication[i].GetComponent<RectTransform>();
			rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -rect.sizeDelta.y * (1 + i));
		}
	}
}
