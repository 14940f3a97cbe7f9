using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows final places; text and image arrays are assigned in the inspector.
/// </summary>
public class TournamentDonePanel : MonoBehaviour
{
    public Text[] PlacePlayerName;
    public Text[] PlacePlayerDesc;
    public Text[] PlacePlayerYou;
    public Image[] FlagsImage;
    public GameObject YouPlace;
    public GameObject TournamentMainPanel; //do animacji hide/show z TournamentPanel zamieniamy panele

    void OnEnable()
    {
        // Runs on every enable, not only the first.
        TournamentMainPanel.SetActive(false); //ukryj panel turniejowy bo tu bylyby zakladki jednoczesnie
    }

    void Start()
    {

    }


    void Update()
    {

    }
}
