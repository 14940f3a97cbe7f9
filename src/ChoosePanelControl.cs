/*
 * Drives the in-game equipment menu. ShowPanel opens one panel at a time, Update grows it to 500
 * wide, and after HidePanel it is shrunk and deactivated. Each panel's scroll row of item buttons
 * is rebuilt from the rods, lines, hooks, floats, lures and places held by the MainGameScript on
 * the same object. Every item button calls back into MainGameScript to make a choice and then
 * rebuilds its own list, so the highlight follows the selection. The graphics level is kept in
 * PlayerPrefs under GFX_LEVEL, applied at Start and changed from the settings toggles.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Needs a MainGameScript on the same GameObject, since nearly every method reaches it through
/// GetComponent without a null check.
/// </summary>
public class ChoosePanelControl : MonoBehaviour {
    public string RodsPrefs;
    /// <summary>
    /// Panel currently open or animating, or null when none is shown; set by ShowPanel and cleared
    /// only when HidingPanel finishes shrinking it.
    /// </summary>
    public GameObject CurrentShow;
    /// <summary>
    /// Becomes true once the grow animation passes 499 wide, which stops ShowingPanel; it is reset
    /// only when a hide completes.
    /// </summary>
    public bool isPanelShow;
    /// <summary>
    /// Set by HidePanel; while true, Update shrinks CurrentShow instead of growing it, until
    /// HidingPanel clears the flag.
    /// </summary>
    public bool isPanelHide;

    public GameObject CurrentRod_BTN;
    public GameObject CurrentLine_BTN;
    public GameObject CurrentLure_BTN;
    public GameObject CurrentFloat_BTN;
    public GameObject CurrentHook_BTN;
    public GameObject CurrentLocation_BTN;

    public GameObject Rods_BTN;
    public GameObject Lines_BTN;
    public GameObject Lures_BTN;
    public GameObject Floats_BTN;
    public GameObject Hooks_BTN;
    public GameObject Locations_BTN;
    public GameObject Settings_BTN;

    public GameObject Rods_PANEL;
    public GameObject Lines_PANEL;
    public GameObject Lures_PANEL;
    public GameObject Floats_PANEL;
    public GameObject Hooks_PANEL;
    public GameObject Locations_PANEL;
    public GameObject Settings_PANEL;
    /// <summary>
    /// Item background sprites: index 0 for an unselected item, index 1 for the item matching the
    /// current choice.
    /// </summary>
    public Sprite[] Buttons_style;

    /// <summary>
    /// Each item prefab needs a RectTransform, Button, Image and chooseItemBtn component, since the
    /// list builders fetch all of them unchecked.
    /// </summary>
    public GameObject RodItemPrefab;
    public GameObject LineItemPrefab;
    public GameObject HookItemPrefab;
    public GameObject FloatItemPrefab;
    public GameObject LureItemPrefab;
    public GameObject LocationItemPrefab;

    /// <summary>
    /// Indexed by level: 0 for LOW, 1 for MEDIUM, 2 for HIGH, so at least three entries are needed.
    /// </summary>
    public Toggle[] Toggle_gfx;

    /// <summary>
    /// Empties a scroll list before it is rebuilt. Listeners are removed so the old buttons can no
    /// longer fire choices, and every child must carry a Button. Destroy is deferred to the end of
    /// the frame, so the enumeration still visits each child.
    /// </summary>
    private void TruncateListItems(GameObject list_panel){
        foreach (Transform littem in list_panel.transform)
        {
            littem.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
            Destroy(littem.gameObject);
        }
    }

    /// <summary>
    /// Applies the saved level at start, falling back to MEDIUM when nothing is stored. Each level
    /// sets a quality index, fog, and the mode of the scene's Water object if there is one. A
    /// stored string other than LOW, MEDIUM or HIGH matches no case and leaves everything as it is.
    /// </summary>
    void GetGfxSeting(){
        switch (PlayerPrefs.GetString("GFX_LEVEL","MEDIUM"))
        {
            case "LOW":
                QualitySettings.SetQualityLevel(0,true);
                RenderSettings.fog = false;
                if (FindObjectOfType<Water>() != null) {
            FindObjectOfType<Water>().m_WaterMode = Water.WaterMode.Simple;
             FindObjectOfType<Water>().RefrehWater((int)Water.WaterMode.Simple);
         }
            break;
            case "MEDIUM":
                QualitySettings.SetQualityLevel(1, true);
                RenderSettings.fog = false;
                if (FindObjectOfType<Water>() != null)
         {
             FindObjectOfType<Water>().m_WaterMode = Water.WaterMode.Reflective;
             FindObjectOfType<Water>().RefrehWater((int)Water.WaterMode.Reflective);
         }
                
                break;
            case "HIGH":
                QualitySettings.SetQualityLevel(2, true);
                RenderSettings.fog = true;
                RenderSettings.fogDensity = 0.005f;
                if (FindObjectOfType<Water>() != null)
         {
             FindObjectOfType<Water>().m_WaterMode = Water.WaterMode.Refractive;
             FindObjectOfType<Water>().RefrehWater((int)Water.WaterMode.Refractive);
         }
                break;
        }
    }

    /// <summary>
    /// Stores the level first, so it is read back by GetGfxSeting and SetToggeSettings later, then
    /// applies quality and fog; the Water mode is left unchanged here. Any string is stored, but
    /// only the three known levels change settings.
    /// </summary>
    public void SetGraphics(string gfx){
        PlayerPrefs.SetString("GFX_LEVEL",gfx);

        switch (gfx)
        {
            case "LOW":
                QualitySettings.SetQualityLevel(0,true);
                RenderSettings.fog = false;
            break;
            case "MEDIUM":
                QualitySettings.SetQualityLevel(1, true);
                RenderSettings.fog = false;
                break;
            case "HIGH":
                QualitySettings.SetQualityLevel(2, true);
                RenderSettings.fog = true;
                RenderSettings.fogDensity = 0.005f;
                break;
        }
    }

    /// <summary>
    /// Turns on the toggle matching the saved level (MEDIUM when unset); an unknown stored value
    /// turns none on.
    /// </summary>
    public void SetToggeSettings(){
        switch (PlayerPrefs.GetString("GFX_LEVEL","MEDIUM")) {
            case "LOW": Toggle_gfx[0].isOn= true;
                break;
            case "MEDIUM": Toggle_gfx[1].isOn = true;
                break;
            case "HIGH": Toggle_gfx[2].isOn = true;
                break;
        }
    }

    /// <summary>
    /// Runs after ShowPanel has activated the panel, so the active check passes. It reactivates the
    /// direct children that HidePanel switched off, then syncs the toggles.
    /// </summary>
    private void ShowSettings(){
        if (CurrentShow.activeSelf)
        {
            if (CurrentShow.name == "SettingsPanel")
            {
                SetVisableElements(CurrentShow.transform,true);
            }
        }
        SetToggeSettings();
    }

    /// <summary>
    /// Rebuilds the place row: one button per PlacePoint of the scene's LocationSetting, identified
    /// by its index, plus a boat button when the current boat has a model. LocationsIcon must be at
    /// least as long as PlacePoint.
    /// </summary>
    public void ShowLocationsPlaces()
    {
        GameObject LocationList = GameObject.Find("DragedLocations");
        GameObject Item;
        float li_pos = 0;

        TruncateListItems(LocationList);

        for (int i = 0; i < FindObjectOfType<LocationSetting>().PlacePoint.Length; i++)
        {

            Item = (GameObject)Instantiate(LocationItemPrefab, Vector3.zero, Quaternion.identity);
            Item.transform.SetParent(LocationList.transform);
            // Items sit side by side at x = li_pos, each advancing it by its width plus a 7-unit
            // gap; 100-wide items land at 0, 107 and 214, and li_pos ends at 321.
            Item.GetComponent<RectTransform>().anchoredPosition = new Vector2(li_pos, 0);
            Item.GetComponent<RectTransform>().localScale = Vector3.one;
            li_pos += Item.GetComponent<RectTransform>().rect.width + 7;

            // The copy matters because a C# for loop shares one variable across iterations, so
            // lambdas capturing i would all see its final value.
            int temp_id = i;
            Item.GetComponent<Button>().onClick.AddListener(() => { GetComponent<MainGameScript>().ChoosePlace(temp_id); });
            // The second listener rebuilds this list after the choice, so the highlight moves to
            // the new item; the rebuild also destroys the clicked button itself.
            Item.GetComponent<Button>().onClick.AddListener(() => { ShowLocationsPlaces(); });

            Item.GetComponent<chooseItemBtn>().Icon.sprite = FindObjectOfType<LocationSetting>().LocationsIcon[i];
            if (i == GetComponent<MainGameScript>().CurrentPlace)
            {
                Item.GetComponent<Image>().sprite = Buttons_style[1];
            }
            else
            {
                Item.GetComponent<Image>().sprite = Buttons_style[0];
            }
        }

        if (GetComponent<MainGameScript>().CurrentBoat.Model != null)
        {

            Item = (GameObject)Instantiate(LocationItemPrefab, Vector3.zero, Quaternion.identity);
            Item.transform.SetParent(LocationList.transform);
            Item.GetComponent<RectTransform>().anchoredPosition = new Vector2(li_pos, 0);
            Item.GetComponent<RectTransform>().localScale = Vector3.one;
            li_pos += Item.GetComponent<RectTransform>().rect.width + 7;

            Item.GetComponent<chooseItemBtn>().Icon.sprite = GetComponent<MainGameScript>().CurrentBoat.Icon;
            Item.GetComponent<Button>().onClick.AddListener(() => { GetComponent<MainGameScript>().ChoosePlaceIsBoat(); });
            Item.GetComponent<Button>().onClick.AddListener(() => { ShowLocationsPlaces(); });
            // The boat entry counts as selected when CurrentPlace is 5.
            if (GetComponent<MainGameScript>().CurrentPlace == 5)
            {
                Item.GetComponent<Image>().sprite = Buttons_style[1];
            }
            else
            {
                Item.GetComponent<Image>().sprite = Buttons_style[0];
            }
        }

        // Content width is the summed item spans plus 40, so the three 100-wide items above give
        // 361; the height is kept.
        LocationList.GetComponent<RectTransform>().sizeDelta = new Vector2(40 + li_pos, LocationList.GetComponent<RectTransform>().sizeDelta.y);
    }

    /// <summary>
    /// Builds the rod row from PlayerRods, skipping null slots. Buttons carry the rod's Id rather
    /// than the array index, and the highlighted one matches CurrentRod.Id.
    /// </summary>
    public void ShowPlayerRods(){
        GameObject RodList = GameObject.Find("DragedRod");
        GameObject Item;
        float li_pos = 0;

        TruncateListItems(RodList);

        for (int i = 0; i < GetComponent<MainGameScript>().PlayerRods.Length; i++)
        {
            
            if (GetComponent<MainGameScript>().PlayerRods[i] != null)
            {
                Item = (GameObject)Instantiate(RodItemPrefab, Vector3.zero, Quaternion.identity);
                Item.transform.SetParent(RodList.transform);
                Item.GetComponent<RectTransform>().anchoredPosition = new Vector2(li_pos, 0);
                Item.GetComponent<RectTransform>().localScale = Vector3.one;
                li_pos += Item.GetComponent<RectTransform>().rect.width + 7;

                int temp_id = GetComponent<MainGameScript>().PlayerRods[i].Id;
                Item.GetComponent<Button>().onClick.AddListener(() => { GetComponent<MainGameScript>().ChooseRod(temp_id); });
                Item.GetComponent<Button>().onClick.AddListener(() => { ShowPlayerRods(); });

                Item.GetComponent<chooseItemBtn>().Icon.sprite = GetComponent<MainGameScript>().PlayerRods[i].Icon;
                if (temp_id == GetComponent<MainGameScript>().CurrentRod.Id)
                {
                    Item.GetComponent<Image>().sprite = Buttons_style[1];
                }
                else
                {
                    Item.GetComponent<Image>().sprite = Buttons_style[0];
                }
            }
        }

        RodList.GetComponent<RectTransform>().sizeDelta = new Vector2(40 + li_pos, RodList.GetComponent<RectTransform>().sizeDelta.y);
    }

    /// <summary>
    /// Builds the line row. A line is listed when lenght is positive or -1. A value of -1 shows no
    /// length text, and other listed values show in metres, so 50 gives "50m". Zero and other
    /// negatives are left out. The size label shows the diameter.
    /// </summary>
    public void ShowPlayerLines()
    {
        GameObject LineList = GameObject.Find("DragedLine");
        GameObject Item;
        float li_pos = 0;

        TruncateListItems(LineList);

        for (int i = 0; i < GetComponent<MainGameScript>().PlayerLines.Length; i++)
        {
            if (GetComponent<MainGameScript>().PlayerLines[i] != null)
            {
                if(GetComponent<MainGameScript>().PlayerLines[i].lenght > 0 || GetComponent<MainGameScript>().PlayerLines[i].lenght == -1){
                    Item = (GameObject)Instantiate(LineItemPrefab, Vector3.zero, Quaternion.identity);
                    Item.transform.SetParent(LineList.transform);
                    Item.GetComponent<RectTransform>().anchoredPosition = new Vector2(li_pos, 0);
                    Item.GetComponent<RectTransform>().localScale = Vector3.one;
                    li_pos += Item.GetComponent<RectTransform>().rect.width + 7;

                    int temp_id = GetComponent<MainGameScript>().PlayerLines[i].Id;
                    Item.GetComponent<Button>().onClick.AddListener(() => { GetComponent<MainGameScript>().ChooseLine(temp_id); });
                    Item.GetComponent<Button>().onClick.AddListener(() => { ShowPlayerLines(); });

                    Item.GetComponent<chooseItemBtn>().Icon.sprite = GetComponent<MainGameScript>().PlayerLines[i].Icon;
                    if (GetComponent<MainGameScript>().PlayerLines[i].lenght == -1)
                    {
                        Item.GetComponent<chooseItemBtn>().TextCount.text = string.Empty;
                    }else{
                        Item.GetComponent<chooseItemBtn>().TextCount.text = GetComponent<MainGameScript>().PlayerLines[i].lenght + "m";
                    }
                    Item.GetComponent<chooseItemBtn>().TextSize.text = GetComponent<MainGameScript>().PlayerLines[i].diameter.ToString();


                    if (temp_id == GetComponent<MainGameScript>().CurrentLine.Id)
                    {
                        Item.GetComponent<Image>().sprite = Buttons_style[1];
                    }else{
                        Item.GetComponent<Image>().sprite = Buttons_style[0];
                    }
                }
            }
        }

        LineList.GetComponent<RectTransform>().sizeDelta = new Vector2(40 + li_pos, LineList.GetComponent<RectTransform>().sizeDelta.y);
    }

    /// <summary>
    /// Builds the hook row, listing hooks whose quantity is positive or -1, where -1 shows an empty
    /// count. The icon sprite is not set here; its scale grows as 0.3 + size, so size 0.2 gives 0.5
    /// on every axis.
    /// </summary>
    public void ShowPlayerHooks()
    {
        GameObject HookList = GameObject.Find("DragedHook");
        GameObject Item;
        float li_pos = 0;

        TruncateListItems(HookList);

        for (int i = 0; i < GetComponent<MainGameScript>().PlayerHooks.Length; i++)
        {
            if (GetComponent<MainGameScript>().PlayerHooks[i] != null)
            {
                if (GetComponent<MainGameScript>().PlayerHooks[i].quantity > 0 || GetComponent<MainGameScript>().PlayerHooks[i].quantity == -1){
                    Item = (GameObject)Instantiate(HookItemPrefab, Vector3.zero, Quaternion.identity);
                    Item.transform.SetParent(HookList.transform);
                    Item.GetComponent<RectTransform>().anchoredPosition = new Vector2(li_pos, 0);
                    Item.GetComponent<RectTransform>().localScale = Vector3.one;
                    li_pos += Item.GetComponent<RectTransform>().rect.width + 7;

                    int temp_id = GetComponent<MainGameScript>().PlayerHooks[i].Id;
                    Item.GetComponent<Button>().onClick.AddListener(() => { GetComponent<MainGameScript>().ChooseHook(temp_id); });
                    Item.GetComponent<Button>().onClick.AddListener(() => { ShowPlayerHooks(); });

                    float grow = GetComponent<MainGameScript>().PlayerHooks[i].size;
                    Item.GetComponent<chooseItemBtn>().Icon.rectTransform.localScale = new Vector3(0.3f + grow, 0.3f + grow, 0.3f + grow);
                    if (GetComponent<MainGameScript>().PlayerHooks[i].quantity == -1)
                    {
                        Item.GetComponent<chooseItemBtn>().TextCount.text = string.Empty;
                    }else{
                        Item.GetComponent<chooseItemBtn>().TextCount.text = GetComponent<MainGameScript>().PlayerHooks[i].quantity + string.Empty;
                    }
                    Item.GetComponent<chooseItemBtn>().TextSize.text = GetComponent<MainGameScript>().PlayerHooks[i].size.ToString();


                    if (temp_id == GetComponent<MainGameScript>().CurrentHook.Id)
                    {
                        Item.GetComponent<Image>().sprite = Buttons_style[1];
                    }else{
                        Item.GetComponent<Image>().sprite = Buttons_style[0];
                    }
                }
            }
        }

        HookList.GetComponent<RectTransform>().sizeDelta = new Vector2(40 + li_pos, HookList.GetComponent<RectTransform>().sizeDelta.y);
    }

    /// <summary>
    /// Builds the float row from every non-null slot with no quantity filter; the selection is
    /// matched against PlayerCurrentFloat.Id.
    /// </summary>
    public void ShowPlayerFloats()
    {
        GameObject FloatList = GameObject.Find("DragedFloat");
        GameObject Item;
        float li_pos = 0;

        TruncateListItems(FloatList);

        for (int i = 0; i < GetComponent<MainGameScript>().PlayerFloats.Length; i++)
        {
            if (GetComponent<MainGameScript>().PlayerFloats[i] != null)
            {
                Item = (GameObject)Instantiate(FloatItemPrefab, Vector3.zero, Quaternion.identity);
                Item.transform.SetParent(FloatList.transform);
                Item.GetComponent<RectTransform>().anchoredPosition = new Vector2(li_pos, 0);
                Item.GetComponent<RectTransform>().localScale = Vector3.one;
                li_pos += Item.GetComponent<RectTransform>().rect.width + 7;

                int temp_id = GetComponent<MainGameScript>().PlayerFloats[i].Id;
                Item.GetComponent<Button>().onClick.AddListener(() => { GetComponent<MainGameScript>().ChooseFloat(temp_id); });
                Item.GetComponent<Button>().onClick.AddListener(() => { ShowPlayerFloats(); });

                Item.GetComponent<chooseItemBtn>().Icon.sprite = GetComponent<MainGameScript>().PlayerFloats[i].Icon;
                if (temp_id == GetComponent<MainGameScript>().PlayerCurrentFloat.Id)
                {
                    Item.GetComponent<Image>().sprite = Buttons_style[1];
                }
                else
                {
                    Item.GetComponent<Image>().sprite = Buttons_style[0];
                }
            }
        }

        FloatList.GetComponent<RectTransform>().sizeDelta = new Vector2(40 + li_pos, FloatList.GetComponent<RectTransform>().sizeDelta.y);
    }

    /// <summary>
    /// Uses the same quantity rule as hooks and sets no size text; the highlighted lure matches
    /// PlayerCurrentLure.Id.
    /// </summary>
    public void ShowPlayerLures()
    {
        GameObject LureList = GameObject.Find("DragedLure");
        GameObject Item;
        float li_pos = 0;

        TruncateListItems(LureList);

        for (int i = 0; i < GetComponent<MainGameScript>().PlayerLures.Length; i++)
        {
            
            if (GetComponent<MainGameScript>().PlayerLures[i] != null)
            {
                if (GetComponent<MainGameScript>().PlayerLures[i].quantity > 0 || GetComponent<MainGameScript>().PlayerLures[i].quantity == -1){
                    Item = (GameObject)Instantiate(LureItemPrefab, Vector3.zero, Quaternion.identity);
                    Item.transform.SetParent(LureList.transform);
                    Item.GetComponent<RectTransform>().anchoredPosition = new Vector2(li_pos, 0);
                    Item.GetComponent<RectTransform>().localScale = Vector3.one;
                    li_pos += Item.GetComponent<RectTransform>().rect.width + 7;

                    int temp_id = GetComponent<MainGameScript>().PlayerLures[i].Id;
                    Item.GetComponent<Button>().onClick.AddListener(() => { GetComponent<MainGameScript>().ChooseLure(temp_id); });
                    Item.GetComponent<Button>().onClick.AddListener(() => { ShowPlayerLures(); });

                    Item.GetComponent<chooseItemBtn>().Icon.sprite = GetComponent<MainGameScript>().PlayerLures[i].Icon;
                    if (GetComponent<MainGameScript>().PlayerLures[i].quantity == -1)
                    {
                        Item.GetComponent<chooseItemBtn>().TextCount.text = string.Empty;
                    }else{
                        Item.GetComponent<chooseItemBtn>().TextCount.text = GetComponent<MainGameScript>().PlayerLures[i].quantity + string.Empty;
                    }
                    

                    if (temp_id == GetComponent<MainGameScript>().PlayerCurrentLure.Id)
                    {
                        Item.GetComponent<Image>().sprite = Buttons_style[1];
                    }else{
                        Item.GetComponent<Image>().sprite = Buttons_style[0];
                    }
                }
            }
        }

        LureList.GetComponent<RectTransform>().sizeDelta = new Vector2(40 + li_pos, LureList.GetComponent<RectTransform>().sizeDelta.y);
    }

    /// <summary>
    /// With any panel already set, a call only starts hiding it and returns, whether the same or
    /// another panel was asked for. Opening a different panel therefore takes another call after
    /// HidingPanel has cleared CurrentShow. Otherwise the panel is activated and its list is built
    /// by name; a name outside the switch just opens the panel.
    /// </summary>
    public void ShowPanel(GameObject Panel_item){
        if (CurrentShow != null && CurrentShow != Panel_item)
        {
            HidePanel();
            return;
        }
        if (CurrentShow == Panel_item)
        {
            HidePanel();
            return;
        }
        CurrentShow = Panel_item;
        if (!CurrentShow.activeSelf)
        {
            CurrentShow.SetActive(true);
        }
        switch (Panel_item.name)
        {
            case "RodsPanel":
                ShowPlayerRods();
                break;
            case "LinesPanel":
                ShowPlayerLines();
                break;
            case "HooksPanel":
                ShowPlayerHooks();
                break;
            case "FloatsPanel":
                ShowPlayerFloats();
                break;
            case "LuresPanel":
                ShowPlayerLures();
                break;
            case "LocationsPanel":
                ShowLocationsPlaces();
                break;
            case "SettingsPanel":
                ShowSettings();
                break;
        }
    }

    /// <summary>
    /// Eases the width toward 500 with Lerp factor deltaTime*10. At 60 fps that factor is about
    /// 0.167, so the width goes 0, 83, 153 and so on, and the remaining gap falls below 1 after
    /// about 34 frames. At deltaTime 0.1 or more, Lerp clamps and the width jumps straight to 500.
    /// </summary>
    private void ShowingPanel(){
        if (!isPanelShow) {
            CurrentShow.GetComponent<RectTransform>().sizeDelta = new Vector2(Mathf.Lerp(CurrentShow.GetComponent<RectTransform>().sizeDelta.x, 500, Time.deltaTime * 10), CurrentShow.GetComponent<RectTransform>().sizeDelta.y);
            if (CurrentShow.GetComponent<RectTransform>().sizeDelta.x > 499)
            {
                isPanelShow = true;
            }
        }
    }

    /// <summary>
    /// Only requests the hide, and Update does the shrinking. The settings panel's children are
    /// switched off at once, before the shrink starts; ShowSettings switches them back on.
    /// </summary>
    public void HidePanel(){
        isPanelHide = true;
        Debug.Log("Hide Pnael");
        if (CurrentShow != null)
        {
           if (CurrentShow.activeSelf == true)
            {
                if (CurrentShow.name == "SettingsPanel")
                {
                    SetVisableElements(CurrentShow.transform, false);
                }
            } 
        }
            
    }

    /// <summary>
    /// Eases toward zero width the same way. Below 1 it resets both flags, deactivates the panel
    /// and clears CurrentShow, which lets ShowPanel open a panel again.
    /// </summary>
    private void HidingPanel(){
        CurrentShow.GetComponent<RectTransform>().sizeDelta = new Vector2(Mathf.Lerp(CurrentShow.GetComponent<RectTransform>().sizeDelta.x, 0, Time.deltaTime * 10), CurrentShow.GetComponent<RectTransform>().sizeDelta.y);
        if (CurrentShow.GetComponent<RectTransform>().sizeDelta.x < 1)
        {
            isPanelShow = false;
            isPanelHide = false;
            CurrentShow.SetActive(false);
            CurrentShow = null;
        }
    }

    /// <summary>
    /// Changes only direct children, and calls SetActive only where the state differs.
    /// </summary>
    private void SetVisableElements(Transform Container,bool val){
        foreach (Transform TransformLocalItem in Container)
        {
            if (TransformLocalItem.gameObject.activeSelf != val)
            {
                TransformLocalItem.gameObject.SetActive(val);
            }
        }
    }

    /// <summary>
    /// Graphics are applied first. The five item categories are then loaded into MainGameScript,
    /// and after that id 0 of each is chosen.
    /// </summary>
    void Start () {
        GetGfxSeting();

        GetComponent<MainGameScript>().GetPlayersItems("RODS");
        GetComponent<MainGameScript>().GetPlayersItems("LINES");
        GetComponent<MainGameScript>().GetPlayersItems("LURES");
        GetComponent<MainGameScript>().GetPlayersItems("FLOATS");
        GetComponent<MainGameScript>().GetPlayersItems("HOOKS");

        //wybór domyślny
        GetComponent<MainGameScript>().ChooseRod(0);
        GetComponent<MainGameScript>().ChooseLure(0);
        GetComponent<MainGameScript>().ChooseFloat(0);
        GetComponent<MainGameScript>().ChooseLine(0);
        GetComponent<MainGameScript>().ChooseHook(0);
    }
	
	// Update is called once per frame
	void Update () {
		// Growing runs while a panel is set and neither flag is up. Once isPanelShow is true
		// nothing runs until HidePanel raises isPanelHide, and hiding then takes over.
		if(CurrentShow!=null && !isPanelHide && !isPanelShow){
            ShowingPanel();
        }
        if (CurrentShow != null && isPanelHide)
        {
            HidingPanel();
        }
        // Spinning lures hide the float and hook selectors, and float-type lures bring them back;
        // any other type leaves them as they are.
        if (FindObjectOfType<MainGameScript>().PlayerCurrentLure.type == MainGameScript.LuresBalts.Type.spinn_type)
        {
            if (CurrentFloat_BTN.activeSelf)
            {
                CurrentFloat_BTN.SetActive(false);
            }
            if (CurrentHook_BTN.activeSelf)
            {
                CurrentHook_BTN.SetActive(false);
            }
        }
        if (FindObjectOfType<MainGameScript>().PlayerCurrentLure.type == MainGameScript.LuresBalts.Type.float_type)
        {
            if (!CurrentFloat_BTN.activeSelf)
            {
                CurrentFloat_BTN.SetActive(true);
            }
            if (!CurrentHook_BTN.activeSelf)
            {
                CurrentHook_BTN.SetActive(true);
            }
        }
	}
}
