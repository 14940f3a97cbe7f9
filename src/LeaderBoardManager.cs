/*
 * Runs the leaderboard screen. Start launches two coroutines that post a QUERY form to url: one
 * for the ranked player list, one for the fish records. Both replies are parsed as records
 * separated by ';' with fields separated by '*'. Players become instantiated rows stacked in
 * LeaderBoardContainer, and fish records fill the fixed FishRecordsList slots. Unless NO_ADS is
 * set, an ad panel is shown for 10 seconds and an interstitial is loaded.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class LeaderBoardManager : MonoBehaviour {

		public GameObject LeaderBoardContainer;
		public GameObject LeaderItemPosition;
		public GameObject LoadingListTextinfo;
		public Sprite[] Awards;
		public List<LeaderPlayersList> playerList;
		
		[System.Serializable]
		public class LeaderFishRecordsList
		{
			public int slot_id;
			public Text player_name;
			public Text fissh_weight;
			public Image Flag;
			
		}
		public LeaderFishRecordsList[] FishRecordsList;
		/// <summary>
		/// Running count of parsed players. It gives each entry its rank (index + 1) and its row
		/// offset.
		/// </summary>
		int LeaderIndex=0;
		public GameObject ADPanel;
		public string url = "http://www.leaderboard-host.example/GoFishing3DTheRealFishing/LeaderBoard/connector.php";
		public class LeaderPlayersList
		{
				public string Rank;
				public string Name;
				public string CountryCode;
				public string Points;
				public string PlayerID;
				public int index;
				public LeaderPlayersList(string PlayerID_new,string Rank_new,string Name_new,string CountryCode_new, string Points_new,int index_new )
				{
						Rank = Rank_new;
						Name = Name_new;
						CountryCode = CountryCode_new;
						Points = Points_new;
						PlayerID = PlayerID_new;
						index = index_new;
				}
		}

		public void Back()
		{
			Application.LoadLevel(0);
		}
		void GetPlayersList(string download_list)
		{
				 if(download_list!=string.Empty && download_list!="ERROR")
				 {
							// Records have the form PlayerID*Name*CountryCode*Points. Empty
							// pieces, such as after a trailing ';', are skipped; "7*Ann*pl*120;"
							// yields one entry with rank "1" and index 0.
							string[] resolt_list = download_list.Split(";"[0]);
							for(int i=0;i<resolt_list.Length;i++)
							{
									if(resolt_list[i]!=string.Empty)
									{
											string[] user_data = resolt_list[i].Split("*"[0]);
										
									
											playerList.Add(new LeaderPlayersList(user_data[0],(1+LeaderIndex).ToString(),user_data[1],user_data[2],user_data[3],LeaderIndex));
											LeaderIndex +=1;
									
									}
							}
							// Rows are built only when at least one player was parsed.
							if(LeaderIndex>0)
							{
								ShowPlayersList();
							}
				}		 
		}
		void GetFishRecordList(string download_list)
		{
				 if(download_list!=string.Empty && download_list!="ERROR")
				 {
							string[] resolt_list = download_list.Split(";"[0]);
							for(int i=0;i<resolt_list.Length;i++)
							{
									if(resolt_list[i]!=string.Empty)
									{
											string[] record_data = resolt_list[i].Split("*"[0]);
											// Records have the form slot*CountryCode*Name*Weight,
											// with a 1-based slot, so "3" fills
											// FishRecordsList[2].
											int slot_id = int.Parse(record_data[0])-1;
											FishRecordsList[slot_id].player_name.text = record_data[2];
											FishRecordsList[slot_id].fissh_weight.text = record_data[3]+" kg";

											Sprite PlayerFlag = Resources.Load<Sprite>(record_data[1]);
											if(PlayerFlag!=null)
											{
												FishRecordsList[slot_id].Flag.enabled = true;
											}
											// The sprite is assigned even when null; the Flag is
											// only switched on when the resource was found.
											FishRecordsList[slot_id].Flag.sprite = PlayerFlag;
											// Highlights the record whose name equals the locally
											// saved USER_NAME.
											if(record_data[2] == PlayerPrefs.GetString("USER_NAME"))
											{
													FishRecordsList[slot_id].player_name.color = Color.green;
											}
									
									}
							}
				}		 
		}
		void ShowPlayersList()
		{
				foreach(LeaderPlayersList PlayerData in playerList)
				{
						GameObject itemObject = (GameObject)Instantiate(LeaderItemPosition,Vector3.zero,Quaternion.identity);
						itemObject.transform.SetParent(LeaderBoardContainer.transform);
						itemObject.GetComponent<LeaderItem>().Rank.text = PlayerData.Rank;
						itemObject.GetComponent<LeaderItem>().Name.text = PlayerData.Name;
						itemObject.GetComponent<LeaderItem>().Points.text = PlayerData.Points;
						Debug.Log(PlayerData.index);
						// Each row sits 80 units below the previous one: index 0 at y = -3, index
						// 2 at y = -163.
						itemObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,-(PlayerData.index*80 +3) );
						itemObject.GetComponent<RectTransform>().localScale = Vector3.one;
						// Only ranks 1 to 3 get an award icon, from Awards[0], [1] and [2].
						if(PlayerData.Rank=="1")
						{
								itemObject.GetComponent<LeaderItem>().Award.enabled = true;
							itemObject.GetComponent<LeaderItem>().Award.sprite = Awards[0];
						}
						if(PlayerData.Rank=="2")
						{
								itemObject.GetComponent<LeaderItem>().Award.enabled = true;
								itemObject.GetComponent<LeaderItem>().Award.sprite = Awards[1];
						}
						if(PlayerData.Rank=="3")
						{
								itemObject.GetComponent<LeaderItem>().Award.enabled = true;
								itemObject.GetComponent<LeaderItem>().Award.sprite = Awards[2];
						}
						// USER_ID defaults to -1 when unset, which only matches a PlayerID of
						// "-1".
						if(PlayerData.PlayerID == PlayerPrefs.GetInt("USER_ID",-1).ToString())
						{
								itemObject.GetComponent<LeaderItem>().Name.color = Color.green;	
						}
						Sprite flag = Resources.Load<Sprite>(PlayerData.CountryCode);
						if(flag!=null)
						{
								itemObject.GetComponent<LeaderItem>().Flag.sprite = flag;
						}
						else
						{
								itemObject.GetComponent<LeaderItem>().Flag.enabled  = false;
						}
				}
				// Container height is 83 per player, e.g. 10 players give 830, so the scroll area
				// covers every row.
				LeaderBoardContainer.GetComponent<RectTransform>().sizeDelta = new Vector2(LeaderBoardContainer.GetComponent<RectTransform>().sizeDelta.x,playerList.Count*83);
				LoadingListTextinfo.SetActive(false);
		}

		IEnumerator GetPlayersLeaderboard(int limit)
		{
				// The loading text is hidden only by ShowPlayersList, so it stays visible after an
				// error or an empty reply.
				LoadingListTextinfo.SetActive(true);
		    WWWForm form = new WWWForm();
			   form.AddField("QUERY", "GET_LEADERBOARD");
				// Start passes 0 as the limit.
				form.AddField("LIMIT",limit.ToString());
         WWW download = new WWW(url, form);
		    yield return download;
		    // A failed request is only printed; the list stays empty.
		    if(!string.IsNullOrEmpty(download.error))
		    {
		        print("Error downloading: " + download.error);
			
		    }
		    else
		    {
						Debug.Log(download.text);
						if(download.text!="ERROR" && download.text!=string.Empty)
						{
								
							GetPlayersList(download.text);

						}
						else
						{
							Debug.Log(download.text+" get leaderboard");
						}
						

		    }	
		}

		IEnumerator GetFishReciordsLeaderboard()
		{
		    WWWForm form = new WWWForm();
			   form.AddField("QUERY", "GET_FISHRECORDS");
				
         WWW download = new WWW(url, form);
		    yield return download;
		    if(!string.IsNullOrEmpty(download.error))
		    {
		        print("Error downloading: " + download.error);
			
		    }
		    else
		    {
						Debug.Log(download.text);
						if(download.text!="ERROR" && download.text!=string.Empty)
						{
								
							GetFishRecordList(download.text);

						}
						else
						{
							Debug.Log(download.text+" get fish records");
						}
		    }	
		}

		void Start () {
		
				playerList = new List<LeaderPlayersList>();
				StartCoroutine(GetPlayersLeaderboard(0));
				StartCoroutine(GetFishReciordsLeaderboard());

				// player not have premium account
				if(PlayerPrefs.GetInt("NO_ADS",0)==0)
				{
					ADPanel.SetActive(true);
					StartCoroutine(HidePanelAds(10f));
					 AdmobAd.Instance ().LoadInterstitialAd ();
				}
		}

		IEnumerator HidePanelAds(float timeout)
		{
			yield return new WaitForSeconds(timeout);
			// Hides the panel after the timeout only if it is still active.
			if(ADPanel.activeSelf)
			{
				ADPanel.SetActive(false);
			}
		}

		void Update () {
		
		}
}
