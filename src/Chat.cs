/*
 * Runs the in-game chat, which disables itself when the MULTIPLAYER preference is "OFF" or
 * missing. Each incoming message joins a log of the six newest entries and also spawns a fading
 * notification item. Sent text is handed to MultiplayerScript. Opening the full chat destroys all
 * notifications. While any notifications are tracked, FixedUpdate re-stacks them every physics
 * step, so destroyed items leave no gaps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Chat : MonoBehaviour
{
    public Text ChatText;
    public InputField InputText;
    public GameObject NotyfiChatPanel;
    public GameObject NotificationItem;
    public GameObject FullChatPanel;
    private List<string> ListChatItems = new List<string>();
    private List<GameObject> ListNotyfication = new List<GameObject>();
    private bool isOpenChat = false;
    void Start()
    {
        if (PlayerPrefs.GetString("MULTIPLAYER", "OFF") == "OFF")
        {

            gameObject.SetActive(false);
        }
        ChatText.text = string.Empty;
    }

    void Update()
    {

    }

    void FixedUpdate()
    {
        // Once the list is empty this stops, and AddChatNotyfication restarts it by calling
        // SetupNewList directly.
        if (ListNotyfication.Count > 0)
        {
            SetupNewList();
        }
    }

    public void OpenCloseChat()
    {
        isOpenChat = !isOpenChat;

        if (isOpenChat)
        {
            ChatNotyficationItemFadeOut[] chatnotyfications = NotyfiChatPanel.transform.GetComponentsInChildren<ChatNotyficationItemFadeOut>();

            for (int i = 0; i < chatnotyfications.Length; i++)
            {
                Destroy(chatnotyfications[i].gameObject);
            }
            NotyfiChatPanel.SetActive(false);
            FullChatPanel.SetActive(true);
        }
        else
        {
            NotyfiChatPanel.SetActive(true);
            FullChatPanel.SetActive(false);
        }
    }

    public void AddChatNotyfication(string messge)
    {
        GameObject obj = (GameObject)Instantiate(NotificationItem, Vector3.zero, Quaternion.identity);
        obj.transform.SetParent(NotyfiChatPanel.transform);
        // Copies the template's size and resets the scale, because SetParent keeps the world
        // transform and can leave a different local scale.
        obj.GetComponent<RectTransform>().sizeDelta = NotificationItem.GetComponent<RectTransform>().sizeDelta;
        obj.GetComponent<RectTransform>().localScale = Vector3.one;
        obj.GetComponent<Text>().text = messge;

        if (ListNotyfication.Count == 0) SetupNewList();
    }

    int getCurrentMessageIndex()
    {
        RectTransform[] rects = NotyfiChatPanel.transform.GetComponentsInChildren<RectTransform>();
        return rects.Length + 1;
    }

    public void SetupNewList()
    {

        ListNotyfication.Clear();
        ChatNotyficationItemFadeOut[] chatnotyfications = NotyfiChatPanel.transform.GetComponentsInChildren<ChatNotyficationItemFadeOut>();

        for (int i = 0; i < chatnotyfications.Length; i++)
        {
            ListNotyfication.Add(chatnotyfications[i].gameObject);
        }

        for (int i = 0; i < ListNotyfication.Count; i++)
        {

            // Stacks items downward by their own height, so with 30-unit items the first sits at y
            // -30 and the second at -60.
            ListNotyfication[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(transform.GetComponent<RectTransform>().anchoredPosition.x, -ListNotyfication[i].GetComponent<RectTransform>().sizeDelta.y * (1 + i));
        }
    }

    public void AddChatMessage(string sender, string msg)
    {
        // The sender appears in bold red rich text, and the trailing blank line separates entries
        // in the log.
        string fullmessage = "<color=red><b>" + sender + ":</b></color> " + msg + "\n\n";

        ListChatItems.Add(fullmessage);

        // Keeps only the six newest entries, so the seventh message drops the oldest.
        if (ListChatItems.Count > 6)
        {
            ListChatItems.RemoveAt(0);
        }

        ChatText.text = string.Empty;

        for (int i = 0; i < ListChatItems.Count; i++)
        {
            ChatText.text += ListChatItems[i];
        }


        AddChatNotyfication(fullmessage);
    }

    public void Sendmessage()
    {
        if (FindObjectOfType<MultiplayerScript>() != null)
        {
            FindObjectOfType<MultiplayerScript>().SendChatMsg(InputText.text);
        }

        // Deactivating only ends editing, and the typed text stays in the field.
        InputText.DeactivateInputField();
    }
}
