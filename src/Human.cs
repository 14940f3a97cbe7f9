/*
 * Drives the player character of a fishing game each frame. Update first snaps the current rod to
 * the hand, then picks one mode: landing a caught fish (GetFish), playing the cast animation, or
 * the normal loop of reeling, aiming and throwing, fighting a hooked fish, and walking or boating
 * from joystick input. Throwing and reeling move the scene object "LinePointEnd", which methods
 * look up by name each frame; its distance to the rod's first guide point decides when a throw
 * lands and when a retrieve or fight ends. Public flags such as isTrow, isTrowingFly, isTrowed,
 * isCathFish, isRolling and isGetFish carry the state between these steps. Line, hook and lure use
 * is subtracted both in MainGameScript's arrays and in PlayerPrefs strings of "id*count" entries
 * joined by ";".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Human : MonoBehaviour 
{
    /// <summary>
    /// Seconds the throw animation plays before the lure end starts flying; TrowProcedure compares
    /// the accumulated trow_time against it.
    /// </summary>
    public float trowing_point_move_time = 1f;
    /// <summary>
    /// Distance per second the lure end is pulled in while reeling. RollingProcedure resets it to 2
    /// when no fish is hooked, and FishRollingProcedure recomputes it from tension (0 to 1.5)
    /// during a fight.
    /// </summary>
    public float rolling_speed = 2f;
    /// <summary>
    /// Divisor of the fish's pull when computing tension, so a smaller value gives higher tension:
    /// a pull of 0.05 over 0.1 adds 0.5.
    /// </summary>
    public float Line_strength_max = 0.1f;
    /// <summary>
    /// True while the boat moves slower than 0.5 (or when there is no boat); the standing
    /// animations in RollingProcedure play only while it is true.
    /// </summary>
    bool IsSwimingStop = true;
    public Transform handRodPoint;
    public Animator Anims;
    public Transform RotSpline;
    public Transform RotSplineDown;
    public Transform RotHead;
    public Transform LeftHand;
    public Transform TrowDestinationpoint;
    /// <summary>
    /// Refreshed every Update from the current rod's PrzelotkaFirst before any procedure uses it;
    /// it is the rod-side end of every line-distance measurement.
    /// </summary>
    Transform PrzelotkaPoint;
    public GameObject RollerButton;
    /// <summary>
    /// Distance from lure end to the rod guide, set when a throw lands and on each reeling frame.
    /// </summary>
    public float line_dst;
    /// <summary>
    /// Tension shown on the bar: line_current_strength times 0.1, clamped between 0 and
    /// LineBreak.value. It also feeds the reeling surcharge and the line-cut timer.
    /// </summary>
    float ViewLineStrenghtVal;
    public GameObject LineStrenghtBarObject;
    public Scrollbar LineStrengthBar;
    /// <summary>
    /// The scrollbar's value is the break threshold; the displayed tension reaching it latches
    /// IsBrake.
    /// </summary>
    public Scrollbar LineBreak;
    public Image LineBreak_img;
    public GameObject FishPanel;
    public GameObject TrowButton;

	public GameObject Joystic;
    /// <summary>
    /// Read each frame while the joystick is active, scaled by 4. Its x turns the body and leans
    /// the torso, and its y drives walking, boat rowing and rod-lift detection.
    /// </summary>
    public Vector2 Joystic_cordinates;

	public Text LureDistanceText;
	
    public bool isCathFish;
    public bool isRolling;
    /// <summary>
    /// isTrow marks a throw in progress, isTrowingFly the lure end's flight, isTrowed a lure lying
    /// in the water waiting to be reeled, and isGetFish the landing of a caught fish. isCathFish is
    /// read but never set in this class.
    /// </summary>
    public bool isTrow;
    public bool isTrowed;
    public bool isTrowingFly;
    public bool isGetFish;
    public bool IsCast;
    public bool IsWalking;
    public bool IsSwiming;
    /// <summary>
    /// Seconds since the current throw started; cleared when the lure lands.
    /// </summary>
    float trow_time;
    public float x_spline_human_rot;
    public float y_spline_human_rot;
    /// <summary>
    /// Data about the hooked fish, read during the fight and landing and cleared by GetFishRestore.
    /// </summary>
    public CastFishData CastFish;
    /// <summary>
    /// Raw line tension, eased toward a target with Mathf.Lerp each frame of a fight.
    /// </summary>
    public float line_current_strength;
    /// <summary>
    /// The rod model's local x Euler angle, which Unity reports in the 0..360 range.
    /// </summary>
    public float RodRotX;
    public int cloth_id;
    public Camera_mode CameraMode = Camera_mode.normal;
    public enum Camera_mode
    {
        normal = 1,
        first_person = 2
    }
    public AudioClip[] Sounds;
    /// <summary>
    /// Distance from the lure end to the throw target, measured once when the throw starts; it
    /// chooses the animation and scales flight speed.
    /// </summary>
    float TrowDistance;
    /// <summary>
    /// Previous frame's rotrod_x, compared with the new value to detect the rod being raised.
    /// </summary>
    float rotrod_x_temp;
    /// <summary>
    /// Grows by 3 per second while displayed tension exceeds 0.95, so the fish is cut after about
    /// 0.67 seconds above that level.
    /// </summary>
    float LineCutTime;
    /// <summary>
    /// Latched when tension reaches the break threshold and released only once it falls 0.2 below
    /// it.
    /// </summary>
    bool IsBrake;
    float CurrentFishStrength;
    float fish_float;
    float rotrod_x;
    /// <summary>
    /// Extra tension added while reeling under high load; reset to 0 whenever reeling stops.
    /// </summary>
    float rolling_fish_adds;
    /// <summary>
    /// Seconds the cast animation has played; CastFishAnim ends the cast after 1.
    /// </summary>
    float casting_time;
    bool last_fpcamera_b;
    bool isWaterCollide;
    /// <summary>
    /// Last position that did not touch water; OnControllerColliderHit moves the player back here.
    /// </summary>
    Vector3 TempLastPosition = Vector3.zero;

    /// <summary>
    /// Turns off collisions between the player's collider and the lure end so the two never push
    /// each other, and turns off collisions between layers 8 and 9 for the whole scene.
    /// </summary>
    void Start()
    {
        Anims.Play("Stand");
        Physics.IgnoreCollision(this.GetComponent<Collider>(), GameObject.Find("LinePointEnd").GetComponent<Collider>());
        Physics.IgnoreLayerCollision(8, 9);
       
    }

    /// <summary>
    /// Toggles the camera mode and swaps SmoothFollow for SmoothLookAt. Update enforces the camera
    /// setup every frame, so first-person only lasts while a lure is in the water and no cast or
    /// landing is running.
    /// </summary>
    public void ChangeCameraMode()
    {
        if (this.CameraMode == Camera_mode.normal)
        {
            CameraMode = Camera_mode.first_person;
        }
        else
        {
            CameraMode = Camera_mode.normal;
        }
        if (CameraMode == Camera_mode.normal)
        {
            Camera.main.GetComponent<SmoothFollow>().enabled = true;
            Camera.main.GetComponent<SmoothLookAt>().enabled = false;
        }
        if (CameraMode == Camera_mode.first_person)
        {
            Camera.main.GetComponent<SmoothFollow>().enabled = false;
            Camera.main.transform.position = GameObject.Find("ViewCameraPoint").transform.position;
            Camera.main.GetComponent<SmoothLookAt>().enabled = true;
        }
    }

    /// <summary>
    /// Logs the tag of each object the player's collider hits.
    /// </summary>
    void OnCollisionEnter(Collision collisionInfo)
    { Debug.Log (collisionInfo.transform.tag);
    }

    /// <summary>
    /// Sets the reeling flag; LurePointerControl and GetFish clear it again when no line is out or
    /// a fish is being landed.
    /// </summary>
    public void Roll(bool value)
    {
        isRolling = value;
    }

    /// <summary>
    /// Starts a throw toward TrowDestinationpoint. TrowProcedure cancels it on the next frame if
    /// TrowDistance exceeds the rod's RangeTrow.
    /// </summary>
    public void TrowByButton()
    {
        GameObject linepoint_ref = GameObject.Find("LinePointEnd");
        isTrow = true;
        TrowDistance = Vector3.Distance(linepoint_ref.transform.position, TrowDestinationpoint.position);
    }

    /// <summary>
    /// Toggles the renderers of an object and its children without deactivating it, so
    /// GameObject.Find, which only returns active objects, can still locate it.
    /// </summary>
    public void SetVisableObject(GameObject obj, bool value)
    {
        var rs = obj.GetComponentsInChildren<Renderer>();
        foreach (var item in rs)
        {
            item.enabled = value;
        }
    }

    /// <summary>
    /// Aiming runs only while no throw is started, flying or landed; the throw phase runs while
    /// isTrow is set.
    /// </summary>
    void TrowProcedure()
    {
        GameObject linepoint_ref = GameObject.Find("LinePointEnd");
        if (!isTrow && !isTrowingFly && !isTrowed)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                // A click raycasts from the camera up to the rod's throw range; a miss leaves the
                // marker where it was.
                if (Physics.Raycast(ray1, out hit, FindObjectOfType<MainGameScript>().CurrentRod.RangeTrow))
                {
                    Debug.DrawLine(transform.position, hit.point);
                    // The marker keeps the hit's x and z but sits at a fixed height of -1.8.
                    GameObject.Find("DestPointTrow").transform.position = new Vector3(hit.point.x, -1.8f, hit.point.z);
                }
            }

            // While TrowPointer reports a collision the target marker and throw button are hidden,
            // so no throw can be started.
            if (FindObjectOfType<TrowPointer>().isCollide)
            {
                SetVisableObject(GameObject.Find("DestPointTrow"), false);
                TrowButton.SetActive(false);
                
            }
            else
            {
                SetVisableObject(GameObject.Find("DestPointTrow"), true);
                TrowButton.SetActive(true);
                // Places the throw button over the marker's projected screen position.
                TrowButton.transform.position = Camera.main.WorldToScreenPoint(GameObject.Find("DestPointTrow").transform.position);
            }
        }
        else
        {
            SetVisableObject(GameObject.Find("DestPointTrow"), false);
            if (TrowButton.activeSelf)
            {
                TrowButton.SetActive(false);
            }
        }
        if (isTrow)
        {

            // Both points are flattened to y = 0 so the body turns only around the vertical axis
            // to face the target.
            var destpos = new Vector3(GameObject.Find("DestPointTrow").transform.position.x, 0f, GameObject.Find("DestPointTrow").transform.position.z);
            var humanpos = new Vector3(transform.position.x, 0f, transform.position.z);
            var relativePos = destpos - humanpos;
            transform.rotation = Quaternion.LookRotation(relativePos);
            if (TrowDistance > FindObjectOfType<MainGameScript>().CurrentRod.RangeTrow)
            {
                isTrow = false;
                SetVisableObject(GameObject.Find("DestPointTrow"), false);
                if (TrowButton.activeSelf)
                {
                    TrowButton.SetActive(false);
                }
            }
            // Throws of 15 units or more use the far animation, shorter ones the near animation.
            if (TrowDistance >= 15)
            {
                Anims.Play("Trow_far");
            }
            else
            {
                Anims.Play("Trow_near");
            }
            // After trowing_point_move_time seconds the lure flies at 2.2 times TrowDistance per
            // second, so every throw takes about 0.45 seconds of flight: a 20 unit throw moves 44
            // units per second.
            trow_time += Time.deltaTime;
            if (trow_time > trowing_point_move_time)
            {
                linepoint_ref.transform.LookAt(TrowDestinationpoint);
                linepoint_ref.transform.position = Vector3.MoveTowards(linepoint_ref.transform.position, TrowDestinationpoint.position, (2.2f * Time.deltaTime) * TrowDistance);
                isTrowingFly = true;
            }
            
            // Within 1 unit of the target the lure snaps onto it and counts as landed; each landed
            // throw costs one unit of line.
            if (Vector3.Distance(linepoint_ref.transform.position, TrowDestinationpoint.position) < 1f)
            {
                isTrow = false;
                isTrowed = true;
                isTrowingFly = false;
                trow_time = 0f;
                linepoint_ref.transform.position = TrowDestinationpoint.position;
                line_dst = Vector3.Distance(linepoint_ref.transform.position, PrzelotkaPoint.position);
                SubLineLenght();
            }
        }
    }
    /// <summary>
    /// Splits the stored inventory string at ";". A missing key yields the single entry "0*-1".
    /// </summary>
    string[] GetPlayerItems(string type)
    {
        string si_prefs = PlayerPrefs.GetString(type, "0*-1");
        return si_prefs.Split(new string[] { ";" }, StringSplitOptions.None);
    }

    /// <summary>
    /// Scans inventory entries in order and applies the first one whose id belongs to a store item
    /// of type CLOTH and whose count text is exactly "1". The HUMAN preference picks the male or
    /// female material, and cloth_id records the item. int.Parse throws on a non-numeric id.
    /// </summary>
    public void SetCloth()
    {
        string[] si = GetPlayerItems("OTHERS");
        Store store_finder = FindObjectOfType<Store>();
        for (int i = 0; i < si.Length; i++)
        {
            string[] id_count = si[i].Split(new string[] { "*" }, StringSplitOptions.None);
            for (int k = 0; k < store_finder.GameOthers.Length; k++)
            {
                if (store_finder.GameOthers[k].Id == int.Parse(id_count[0]) && store_finder.GameOthers[k].type == "CLOTH" && id_count[1] == "1")
                {
                    if (PlayerPrefs.GetString("HUMAN") == "ALEX")
                    {
                        GameObject.Find("objdefault").renderer.material = store_finder.GameOthers[k].cloth_material_male;
                    }
                    if (PlayerPrefs.GetString("HUMAN") == "MARIETTA")
                    {
                        GameObject.Find("objdefault").renderer.material = store_finder.GameOthers[k].cloth_material_female;
                    }
                    cloth_id = store_finder.GameOthers[k].Id;
                    return;
                }
            }
        }
    }

   /// <summary>
   /// Decrements the count of the first entry with the given id and writes the string back. At zero
   /// the entry becomes "-1*-1" so positions are kept. For example, "3*2;5*1" minus id 5 gives
   /// "3*2;-1*-1", and minus id 3 gives "3*1;5*1". A count that would go below zero writes nothing
   /// and the scan continues.
   /// </summary>
   void SubFromPrefsItemValue(string type, int item_id)
    {
        string[] si = GetPlayerItems(type);
        for (int i = 0; i < si.Length; i++)
        {
            string[] id_count = si[i].Split(new string[] { "*" }, StringSplitOptions.None);
            if (int.Parse(id_count[0]) == item_id)
            {
                int subvalue = int.Parse(id_count[1]) - 1;
                if (subvalue == 0)
                {
                    si[i] = "-1*-1";
                    string addnew = string.Join(";", si);
                    PlayerPrefs.SetString(type, addnew);
                    return;
                }
                else if (subvalue > 0)
                {
                    si[i] = item_id.ToString() + "*" + subvalue.ToString();
                    string addnew = string.Join(";", si);
                    PlayerPrefs.SetString(type, addnew);
                    return;
                }

            }
        }
    }

void SubLineLenght()
    {
        if (FindObjectOfType<MainGameScript>().CurrentLine.lenght > 0)
        {
            FindObjectOfType<MainGameScript>().CurrentLine.lenght--;
            FindObjectOfType<ChoosePanelControl>().CurrentLine_BTN.GetComponent<chooseItemBtn>().TextCount.text = FindObjectOfType<MainGameScript>().CurrentLine.lenght.ToString() + "m";
            for (int i = 0; i < FindObjectOfType<MainGameScript>().PlayerLines.Length; i++)
            {
                if (FindObjectOfType<MainGameScript>().PlayerLines[i].Id == FindObjectOfType<MainGameScript>().CurrentLine.Id)
                {
                    FindObjectOfType<MainGameScript>().PlayerLines[i].lenght = FindObjectOfType<MainGameScript>().CurrentLine.lenght;
                }
            }
            SubFromPrefsItemValue("LINES", FindObjectOfType<MainGameScript>().CurrentLine.Id);
            if (FindObjectOfType<MainGameScript>().CurrentLine.lenght == 0)
            {
                FindObjectOfType<MainGameScript>().ChooseLine(0); 
                
            }
        }
    }
    /// <summary>
    /// Same pattern for hooks: the count, its button text, the PlayerHooks copy and the HOOKS
    /// preference; an empty count selects hook 0.
    /// </summary>
    void SubHookQuantity()
    {
        if (FindObjectOfType<MainGameScript>().CurrentHook.quantity > 0)
        {
            FindObjectOfType<MainGameScript>().CurrentHook.quantity--;
            FindObjectOfType<ChoosePanelControl>().CurrentHook_BTN.GetComponent<chooseItemBtn>().TextCount.text = FindObjectOfType<MainGameScript>().CurrentHook.quantity.ToString();
            for (int i = 0; i < FindObjectOfType<MainGameScript>().PlayerHooks.Length; i++)
            {
                if (FindObjectOfType<MainGameScript>().PlayerHooks[i].Id == FindObjectOfType<MainGameScript>().CurrentHook.Id)
                {
                    FindObjectOfType<MainGameScript>().PlayerHooks[i].quantity = FindObjectOfType<MainGameScript>().CurrentHook.quantity;
                }
            }
            SubFromPrefsItemValue("HOOKS", FindObjectOfType<MainGameScript>().CurrentHook.Id);
            if (FindObjectOfType<MainGameScript>().CurrentHook.quantity == 0)
            {
                FindObjectOfType<MainGameScript>().ChooseHook(0);
            }
        }
    }

    /// <summary>
    /// Same pattern for the current lure under LURES; an empty count selects lure 0.
    /// </summary>
    public void SubLureQuantity()
    {
        if (FindObjectOfType<MainGameScript>().PlayerCurrentLure.quantity > 0)
        {
            FindObjectOfType<MainGameScript>().PlayerCurrentLure.quantity--;
            FindObjectOfType<ChoosePanelControl>().CurrentLure_BTN.GetComponent<chooseItemBtn>().TextCount.text = FindObjectOfType<MainGameScript>().PlayerCurrentLure.quantity.ToString();
            for (int i = 0; i < FindObjectOfType<MainGameScript>().PlayerLures.Length; i++)
            {
                if (FindObjectOfType<MainGameScript>().PlayerLures[i].Id == FindObjectOfType<MainGameScript>().PlayerCurrentLure.Id)
                {
                    FindObjectOfType<MainGameScript>().PlayerLures[i].quantity = FindObjectOfType<MainGameScript>().PlayerCurrentLure.quantity;
                }
            }
            SubFromPrefsItemValue("LURES", FindObjectOfType<MainGameScript>().PlayerCurrentLure.Id);
            if (FindObjectOfType<MainGameScript>().PlayerCurrentLure.quantity == 0)
            {
                FindObjectOfType<MainGameScript>().ChooseLure(0);
            }
        }
    }

    /// <summary>
    /// While no line is out, the lure end hangs 1.2 to 1.5 units below the rod guide, bobbing as
    /// PingPong runs 0 to 0.3. Reeling is cancelled because there is nothing to reel in.
    /// </summary>
    void LurePointerControl()
    {
        GameObject linepoint_ref = GameObject.Find("LinePointEnd");
        if (!isTrowed && !isTrowingFly)
        { 

            linepoint_ref.transform.position = new Vector3(PrzelotkaPoint.position.x, PrzelotkaPoint.position.y - (1.5f - Mathf.PingPong(Time.time * 0.5f, 0.3f)), PrzelotkaPoint.position.z);
            if (isRolling)
            {
                isRolling = false;
            }
        }

    }

    void AroundingLurePoint()
    {
        GameObject linepoint_ref = GameObject.Find("LinePointEnd");
        linepoint_ref.transform.right = linepoint_ref.transform.right * Mathf.PingPong(Time.time, 2f);
    }

    /// <summary>
    /// Runs each normal frame while a fish is hooked and simulates the fight. Tension follows the
    /// fish's pull, whether the player reels or lifts the rod, and sets both the reeling speed and
    /// the rod's bend. Once the lure end comes within 1 horizontal unit of the guide, the fish
    /// switches to landing.
    /// </summary>
    void FishRollingProcedure()
    {
        bool rotrod_trigg = false;
        GameObject linepoint_ref = GameObject.Find("LinePointEnd");
        var lp = new Vector3(linepoint_ref.transform.position.x, 0f, linepoint_ref.transform.position.z);
        var pp = new Vector3(PrzelotkaPoint.position.x, 0f, PrzelotkaPoint.position.z);
        var linedist = Vector3.Distance(lp, pp);
        RodRotX = FindObjectOfType<MainGameScript>().CurrentRod.Model.transform.localEulerAngles.x;
        if (linedist < 1f)
        {
            isTrowed = false;
            isGetFish = true;
            RollerButton.SetActive(false);
            LineStrenghtBarObject.SetActive(false);
            ResetHummanSplines();
        }
        // The rod angle is offset by -10, so a rod pitched at 40 degrees gives rotrod_x = 30.
        rotrod_x = -10f + RodRotX;
        // A lift is detected when the rod angle rose since the last frame while the stick is
        // pushed forward.
        if (rotrod_x_temp < rotrod_x && Joystic_cordinates.y > 0f)
        {
            rotrod_trigg = true;
            // Lifting above 30 tires the fish by 0.01 per second; once the factor drops under 0.5
            // it jumps back to 0.7.
            if (rotrod_x > 30)
            {
                CastFish.fish_power_factor -= Time.deltaTime * 0.01f;
            }
            if (CastFish.fish_power_factor < 0.5f)
            {
                CastFish.fish_power_factor = 0.7f;
            }
            if (CastFish.FishObject != null)
            {
                // While lifting, the fish's depth eases toward rotrod_x times 0.01 and is then
                // clamped to -0.4..0.
                CastFish.FishObject.GetComponent<Fish>().Deep = Mathf.Lerp(CastFish.FishObject.GetComponent<Fish>().Deep, rotrod_x * 0.01f, Time.deltaTime);
            }
            if (CastFish.FishObject != null)
            {
                CastFish.FishObject.GetComponent<Fish>().Deep = Mathf.Clamp(CastFish.FishObject.GetComponent<Fish>().Deep, -0.4f, 0.0f);
            }

        }
        else
        {
            if (CastFish.FishObject != null)
            {
                // Without a lift, the fish's depth drifts toward 0.3 times its current strength.
                CastFish.FishObject.GetComponent<Fish>().Deep = Mathf.Lerp(CastFish.FishObject.GetComponent<Fish>().Deep, CurrentFishStrength * 0.3f, Time.deltaTime * 2f);
            }
        }
        rotrod_x_temp = rotrod_x;
        // The fish's pull eases toward weight times power factor: a 2 kg fish at factor 1
        // approaches 2.
        CurrentFishStrength = Mathf.Lerp(CurrentFishStrength, CastFish.fish_weight * CastFish.fish_power_factor, Time.deltaTime * 10f);
        // A bob that oscillates between 0 and the fish's weight and is added to every tension
        // target.
        fish_float = Mathf.PingPong(Time.time * 0.3f, CastFish.fish_weight);
        if (isRolling && CastFish.FishObject != null)
        {
            // Tension rises toward the fish's pull over the maximum line strength, plus the bob
            // and the reeling surcharge, and it moves faster the deeper the fish. Fish.Deep is
            // clamped to -0.4..0 only in the rod-lift branch; a negative Deep gives a negative
            // lerp factor, which Mathf.Lerp clamps to 0, so there the rod-lift line below moves it.
            line_current_strength = Mathf.Lerp(line_current_strength, (CurrentFishStrength / Line_strength_max) + fish_float + rolling_fish_adds, Time.deltaTime * (2f * CastFish.FishObject.GetComponent<Fish>().Deep));
            if (ViewLineStrenghtVal > 0.5f)
            {
                // Reeling under a displayed tension above 0.5 adds that tension per second to the
                // surcharge, so tension keeps climbing while reeling continues.
                rolling_fish_adds += ViewLineStrenghtVal * Time.deltaTime;
            }
        }
        if (!isRolling)
        {
            rolling_fish_adds = 0f;
        }
        if (rotrod_trigg && CastFish.FishObject != null)
        {
            // When lifting, tension targets pull plus bob, without the surcharge, at a rate of 10
            // times (1 + Deep); with Deep in -0.4..0 that rate is 6 to 10 per second.
            line_current_strength = Mathf.Lerp(line_current_strength, (CurrentFishStrength / Line_strength_max) + fish_float, Time.deltaTime * (10f * (1f + CastFish.FishObject.GetComponent<Fish>().Deep)));
        }
        if (!isRolling && !rotrod_trigg)
        {
            // With neither reeling nor lifting, tension settles toward the bob alone.
            line_current_strength = Mathf.Lerp(line_current_strength, fish_float, Time.deltaTime * 5f);
            
            
        }
        // Raw tension 8 displays as 0.8, and the display never exceeds the break threshold.
        ViewLineStrenghtVal = line_current_strength * 0.1f;
        ViewLineStrenghtVal = Mathf.Clamp(ViewLineStrenghtVal, 0f, LineBreak.value);
        LineStrengthBar.size = ViewLineStrenghtVal;
        // Only sustained tension cuts the line; a brief dip to 0.95 or below resets the timer.
        if (ViewLineStrenghtVal > 0.95f)
        {
            LineCutTime += Time.deltaTime * 3f;
            
            if (LineCutTime > 2f)
            {
                CutOutFish();
            }
        }
        else
        {
            LineCutTime = 0f;
        }
        // Because the display is clamped to LineBreak.value, any tension reaching the cap brakes
        // the reel: speed drops to 0 and the bar turns red.
        if (LineBreak.value <= ViewLineStrenghtVal)
        {
            rolling_speed = 0f;
            LineBreak_img.color = Color.red;
            IsBrake = true;
        }
        else if (!IsBrake)
        {
            LineBreak_img.color = Color.white;
            // Reel speed falls as tension rises: tension 0.3 gives 0.9, and 0.75 or more gives 0.
            // This pull adds to RollingProcedure's move, which reads the rolling_speed left from
            // the previous frame.
            rolling_speed = 1.5f - (ViewLineStrenghtVal * 2f);
            rolling_speed = Mathf.Clamp(rolling_speed, 0f, 1.5f);
            if (isRolling)
            {
                linepoint_ref.transform.Translate(Vector3.forward * ((0.2f * rolling_speed) * Time.deltaTime));
            }

        }
        // Hysteresis: with a threshold of 0.9 the brake releases only once tension drops below
        // 0.7.
        if (IsBrake && ViewLineStrenghtVal < LineBreak.value - 0.2f)
        {
            IsBrake = false;
        }
        // The rod bends in proportion to tension times rod pitch. When neither reeling nor
        // lifting, the block below eases it back toward straight in the same frame.
        FindObjectOfType<MainGameScript>().CurrentRod.Model.GetComponent<Rod>().bowing = Mathf.Lerp(FindObjectOfType<MainGameScript>().CurrentRod.Model.GetComponent<Rod>().bowing, -(line_current_strength * rotrod_x), Time.deltaTime * 10f);
        if (!isRolling && !rotrod_trigg)
        {
            FindObjectOfType<MainGameScript>().CurrentRod.Model.GetComponent<Rod>().bowing = Mathf.Lerp(FindObjectOfType<MainGameScript>().CurrentRod.Model.GetComponent<Rod>().bowing, 0.0f, Time.deltaTime * 10f);

        }
        
    }

    /// <summary>
    /// Loses the hooked fish. A float lure costs one hook, every cut costs one unit of line, and a
    /// spinning lure costs the lure.
    /// </summary>
    public void CutOutFish()
    {
        FindObjectOfType<MainGameScript>().RestoreFish();
        FindObjectOfType<MainGameScript>().FishCutOut = true;
        if (FindObjectOfType<MainGameScript>().PlayerCurrentLure.type == MainGameScript.LuresBalts.Type.float_type)
        {
            SubHookQuantity();
        }
        SubLineLenght();
        if (FindObjectOfType<MainGameScript>().PlayerCurrentLure.type == MainGameScript.LuresBalts.Type.spinn_type)
        {
            SubLureQuantity();
        }
    }

    /// <summary>
    /// Clears all fight state: brake, display, fish strength, rod bend and reward values, and
    /// destroys the fish object if one exists.
    /// </summary>
    public void GetFishRestore()
    {
        IsBrake = false;
        LineBreak_img.color = Color.white;
        ViewLineStrenghtVal = 0f;
        CastFish.fish_power_factor = 1f;
        rotrod_x_temp = 0f;
        CurrentFishStrength = 0f;
        isTrowed = false;
        LineStrenghtBarObject.SetActive(false);
        FindObjectOfType<MainGameScript>().CurrentRod.Model.GetComponent<Rod>().bowing = 0.0f;
        if (CastFish.FishObject != null)
        {
            Destroy(CastFish.FishObject);
        }
        CastFish.coins = 0;
        CastFish.exp = 0;
        CastFish.fish_weight = 0f;
        CastFish.fish_power_factor = 1f;
    }

    /// <summary>
    /// Serializable so the nested data shows in the Unity inspector on the Human component.
    /// fish_power_factor scales the fish's weight into its pull, and exp starts at 1.
    /// </summary>
    [System.Serializable]
    public class CastFishData

    {
        public string language_key;
        public string fish_name_en;

        public int FishID;
        public GameObject FishObject;
        public float fish_weight;
        public int coins;
        public float fish_power_factor = 1f;
        public int exp = 1;
    }
    /// <summary>
    /// Straightens both torso bones and zeroes the joystick vector so the next frame's lean starts
    /// from neutral.
    /// </summary>
    public void ResetHummanSplines()
    {
        RotSpline.localEulerAngles = new Vector3(0f, 0f, 0f);
        RotSplineDown.localEulerAngles = new Vector3(0f, 0f, 0f);
        Joystic_cordinates = Vector2.zero;
    }

    /// <summary>
    /// Runs each normal frame unless a throw is in progress. It shows the reel button while a lure
    /// is out, leans the body from the joystick and reports the horizontal lure distance. While
    /// reeling it pulls the lure toward the rod and moves the "wskaznik_rolling" marker under it.
    /// </summary>
    void RollingProcedure()
    {
        GameObject linepoint_ref = GameObject.Find("LinePointEnd");
        var lp = new Vector3(linepoint_ref.transform.position.x, 0f, linepoint_ref.transform.position.z);
        var pp = new Vector3(PrzelotkaPoint.position.x, 0f, PrzelotkaPoint.position.z);
        // The lure end faces the guide at its own height, so moving it forward pulls it level
        // toward the rod.
        linepoint_ref.transform.LookAt(new Vector3(PrzelotkaPoint.position.x, linepoint_ref.transform.position.y, PrzelotkaPoint.position.z));
        // The stick maps to lean angles: x of 1 gives -15 degrees, capped at ±30, and y is capped
        // at ±20.
        x_spline_human_rot = Joystic_cordinates.x * 15f;
        x_spline_human_rot = Mathf.Clamp(-x_spline_human_rot, -30f, 30f);
        y_spline_human_rot = Joystic_cordinates.y * 15f;
        y_spline_human_rot = Mathf.Clamp(y_spline_human_rot, -20f, 20f);
        if (isTrowed)
        {
            RollerButton.SetActive(true);
            if (!isRolling)
            {
                // When not reeling, only the lower spine follows the stick.
                RotSplineDown.localEulerAngles = new Vector3(x_spline_human_rot, RotSplineDown.localEulerAngles.y, y_spline_human_rot);
            }
            if (isCathFish)
            {
                LineStrenghtBarObject.SetActive(true);
            }
        }
        else
        {
            RollerButton.SetActive(false);
        }
        float dist = Vector3.Distance(lp, pp);
		if (LanguageManager.Instance != null) {

			LureDistanceText.text = LanguageManager.Instance.GetText("DISTANCE") + ": " + dist.ToString ("F1") + "m";
		} else {
			LureDistanceText.text = "Distance:" + dist.ToString ("F1") + "m";	
		}
        if (isRolling)
        {
            RotSpline.localEulerAngles = new Vector3(x_spline_human_rot, RotSpline.localEulerAngles.y, y_spline_human_rot * 0.5f);
            RotSplineDown.localEulerAngles = new Vector3(x_spline_human_rot * 0.5f, RotSplineDown.localEulerAngles.y, y_spline_human_rot);
			RotHead.localEulerAngles = new Vector3(-x_spline_human_rot, RotHead.localEulerAngles.y, -y_spline_human_rot);
			if (LanguageManager.Instance != null) {

				LureDistanceText.text = LanguageManager.Instance.GetText ("DISTANCE") + ": " + dist.ToString ("F1") + "m";
			} else {
				LureDistanceText.text = "Distance:" + dist.ToString ("F1") + "m";	
			}
            // Renderer.isVisible reports whether a camera sees the renderer, so the marker is
            // re-enabled when it is not seen.
            if (!GameObject.Find("wskaznik_rolling").renderer.isVisible)
            {
                GameObject.Find("wskaznik_rolling").renderer.enabled = true;
            }
            GameObject.Find("wskaznik_rolling").transform.position = new Vector3(linepoint_ref.transform.position.x, GameObject.Find("wskaznik_rolling").transform.position.y, linepoint_ref.transform.position.z);
            // The lure advances by rolling_speed per second toward the guide.
            linepoint_ref.transform.Translate(Vector3.forward * (rolling_speed * Time.deltaTime));
            line_dst = Vector3.Distance(linepoint_ref.transform.position, PrzelotkaPoint.position);
            if (!isCathFish)
            {
                // Without a fish the retrieve runs at speed 2 and ends within 1 unit of the guide.
                rolling_speed = 2f;
                if (dist < 1f)
                {
                    isTrowed = false;
                    ResetHummanSplines();
                }
            }

            // The pulling animation plays only during a fight with no brake and no cast.
            if (isCathFish && !IsBrake && !IsCast)
            {
                Anims.Play("roll");
            }
            else
            {
                Anims.Play("roll_free");
            }
        }
        else
        {
            // Standing animations play only when not walking, not boating and with the boat
            // stopped; Stand_fish also needs no cast.
            if (!isCathFish && !IsWalking && !IsSwiming && IsSwimingStop)
            {
                Anims.Play("Stand");
            }
            else if (!IsCast && !IsWalking && !IsSwiming && IsSwimingStop)
            {
                Anims.Play("Stand_fish");
            }
            if (GameObject.Find("wskaznik_rolling").renderer.isVisible)
            {
                GameObject.Find("wskaznik_rolling").renderer.enabled = false;
            }
            
        }
    }

    /// <summary>
    /// Ends the landing view: restores the follow camera and hides the fish panel.
    /// </summary>
    public void ResetGetFish()
    {
        isGetFish = false;
        Camera.main.GetComponent<SmoothFollow>().enabled = true;
        FishPanel.SetActive(false);
    }

    /// <summary>
    /// Runs every frame while a fish is being landed. It draws the lure end toward the left hand at
    /// rate 5, stops reeling and the reel's animation, and frames the camera. It then fills the
    /// fish panel with localized texts or English fallbacks; the coin image shows only when coins
    /// exceed 0.
    /// </summary>
    void GetFish()
    {
        if (!FishPanel.activeSelf)
        {
            FishPanel.SetActive(true);
        }
        GameObject linepoint_ref = GameObject.Find("LinePointEnd");
        LeftHand.position = new Vector3(LeftHand.position.x, LeftHand.position.y, LeftHand.position.z);
        linepoint_ref.transform.position = Vector3.Lerp(linepoint_ref.transform.position, LeftHand.position, Time.deltaTime * 5f);
        if (isRolling)
        {
            isRolling = false;
            GameObject kolowrotek = GameObject.Find("Kolowrotek");
            kolowrotek.GetComponent<Kolowrotek>().Anim.speed = 0;
        }
        // Fish under 1.5 kg are viewed from ViewCameraPoint; heavier ones from 3.2 units down its
        // up axis, looking 1 unit below the fish.
        if (CastFish.fish_weight < 1.5f)
        {
            Camera.main.transform.position = GameObject.Find("ViewCameraPoint").transform.position;
            Camera.main.GetComponent<SmoothFollow>().enabled = false;
        }
        else
        {
            Camera.main.transform.position = GameObject.Find("ViewCameraPoint").transform.position - (GameObject.Find("ViewCameraPoint").transform.up * 3.2f);
            Camera.main.GetComponent<SmoothFollow>().enabled = false;
            Camera.main.transform.LookAt(new Vector3(CastFish.FishObject.transform.position.x, CastFish.FishObject.transform.position.y-1f, CastFish.FishObject.transform.position.z));
        }
        Anims.Play("getfish");
        if (CastFish.FishObject != null)
        {
            if (!CastFish.FishObject.GetComponent<Fish>().isGet)
            {
                CastFish.FishObject.GetComponent<Fish>().isGet = true;
            }
            CastFish.FishObject.GetComponent<Fish>().PlayOnHook();
            if (LanguageManager.Instance != null)
            {

                FindObjectOfType<MainGameScript>().FishName.text = LanguageManager.Instance.GetText(CastFish.language_key);
                FindObjectOfType<MainGameScript>().FishWeight.text = LanguageManager.Instance.GetText("WEIGHT") + " " + CastFish.fish_weight.ToString("F2") + " kg";
                FindObjectOfType<MainGameScript>().ExpGained.text = "+" + CastFish.exp.ToString() + " " + LanguageManager.Instance.GetText("EXP_GAINED");
            }
            else
            {
                FindObjectOfType<MainGameScript>().FishName.text = CastFish.fish_name_en;
                FindObjectOfType<MainGameScript>().FishWeight.text = "Weight " + CastFish.fish_weight.ToString("F2") + " kg";
                FindObjectOfType<MainGameScript>().ExpGained.text = "+" + CastFish.exp.ToString() + " Exp";
            }
            if (CastFish.coins > 0)
            {
                FindObjectOfType<MainGameScript>().FishCoinsImage.SetActive(true);
                FindObjectOfType<MainGameScript>().CoinsGained.text = "+" + CastFish.coins.ToString();
            }
            else
            {
                FindObjectOfType<MainGameScript>().FishCoinsImage.SetActive(false);
            }
        }
        if (GameObject.Find("wskaznik_rolling").renderer.isVisible)
        {
            GameObject.Find("wskaznik_rolling").renderer.enabled = false;
        }
    }

    /// <summary>
    /// Plays the cast animation each frame and clears IsCast after 1 second, which returns Update
    /// to the normal loop.
    /// </summary>
    void CastFishAnim()
    {
        Anims.Play("Cast");
        casting_time += Time.deltaTime;
        if (casting_time > 1f)
        {
            casting_time = 0f;
            IsCast = false;
        }
    }

	/// <summary>
	/// Acts only on a change of visibility: releases the press and zeroes the stored vector so no
	/// stale input keeps moving the player.
	/// </summary>
	public void ShowHideJoystick(bool val)
	{
		if(Joystic.activeSelf!=val)
		{
			Joystic.GetComponent<VCtrlsJoystick>().OnPress(false);
			Joystic_cordinates = Vector2.zero;
			Joystic.SetActive(val);
		}
	}

    /// <summary>
    /// Plays the same clip, index 5, that loops during a throw's flight.
    /// </summary>
    public void PlaySoundBrake()
    {
        audio.PlayOneShot(Sounds[5]);    
    }


    void Update()
    {
        // The first-person camera is held only while a lure is out with no cast and no landing;
        // otherwise the follow camera returns, pitched to 27.4 degrees when landing in
        // first-person.
        if (CameraMode == Camera_mode.first_person && isTrowed && !IsCast && !isGetFish)
        {
            if (Camera.main.GetComponent<SmoothFollow>().enabled)
            {
                Camera.main.GetComponent<SmoothFollow>().enabled = false;
            }
            if (!Camera.main.GetComponent<SmoothLookAt>().enabled)
            {
                Camera.main.GetComponent<SmoothLookAt>().enabled = true;
            }
            if (Camera.main.transform.position != GameObject.Find("ViewCameraPoint").transform.position)
            {
                Camera.main.transform.position = GameObject.Find("ViewCameraPoint").transform.position;
            }
        }
        else
        {
            if (!Camera.main.GetComponent<SmoothFollow>().enabled)
            {
                Camera.main.GetComponent<SmoothFollow>().enabled = true;
            }
            if (Camera.main.GetComponent<SmoothLookAt>().enabled)
            {
                Camera.main.GetComponent<SmoothLookAt>().enabled = false;
            }
            if (isGetFish && CameraMode == Camera_mode.first_person)
            {
                Camera.main.transform.localEulerAngles = new Vector3(27.4f, Camera.main.transform.localEulerAngles.y, Camera.main.transform.localEulerAngles.z);
            }
        }


        // Each sound starts its clip only when nothing is playing, and stops only if the current
        // clip is its own, so one state does not cut another's sound.
        if (isTrowingFly)
        {
            if (!audio.isPlaying)
            {
                audio.Stop();
                audio.clip = Sounds[5];
                audio.Play();
            }
        }
        else
        {
            if (audio.clip == Sounds[5])
            {
                audio.Stop();
            }
        }

        if (IsCast && !audio.isPlaying)
        {
            audio.Stop();
            audio.clip = Sounds[4];
            audio.Play();

        }
        if (IsWalking)
        {
            if (!audio.isPlaying)
            {
                audio.Stop();
                audio.clip = Sounds[0];
                audio.Play();
            }
        }
        else
        {
            if (audio.clip == Sounds[0])
            {
                audio.Stop();
            }
        }

        // Reeling plays clip 3 for fish over 0.3 kg and clip 2 for lighter fish or an empty line.
        if (isRolling)
        {
            if (isCathFish)
            {
                if (CastFish.fish_weight > 0.3f)
                {
                    if (!audio.isPlaying)
                    {
                        audio.Stop();
                        audio.clip = Sounds[3];
                        audio.Play();
                    }
                }
                else
                {
                    if (!audio.isPlaying)
                    {
                        audio.Stop();
                        audio.clip = Sounds[2];
                        audio.Play();
                    }
                }
            }
            else
            {
                if (!audio.isPlaying)
                {
                    audio.Stop();
                    audio.clip = Sounds[2];
                    audio.Play();
                }
            }
        }
        else
        {
            if (audio.clip == Sounds[2] || audio.clip == Sounds[3])
            {
                audio.Stop();
            }
        }

        // The rest of the frame needs a rod model, which is placed at the hand every frame.
        if (FindObjectOfType<MainGameScript>().CurrentRod.Model != null)
        {
            PrzelotkaPoint = FindObjectOfType<MainGameScript>().CurrentRod.Model.GetComponent<Rod>().PrzelotkaFirst;
            FindObjectOfType<MainGameScript>().CurrentRod.Model.transform.position = handRodPoint.position;
            FindObjectOfType<MainGameScript>().CurrentRod.Model.transform.rotation = handRodPoint.rotation;
            // Landing takes priority over casting, and casting over the normal loop.
            if (isGetFish)
            {
				ShowHideJoystick(false);
                IsWalking = false;

                GetFish();
            }
            else if (IsCast)
            {
                CastFishAnim();
            }
            else
            {
				
				ShowHideJoystick(true);
                // Order in the normal loop: reel (unless throwing), aim and throw (unless reeling
                // or the choose panel is shown), fight, hang the idle lure, then read input. The
                // procedures therefore see the previous frame's joystick.
                if (!isTrow)
                {
                    RollingProcedure();
                }
                if (!isRolling && !FindObjectOfType<ChoosePanelControl>().isPanelShow)
                {
                    TrowProcedure();
                }
                if (isCathFish) { FishRollingProcedure(); } 
                LurePointerControl();
				if(Joystic.activeSelf)
				{
					Joystic_cordinates = VCtrlsManager.Stick["Joystick"].GetVector() * 4f;
				}
               
                if (!isTrowed)
                {
					// Turning is 1.2 degrees per unit of x per frame and is not scaled by
					// deltaTime; it is skipped while boating.
					if(!IsSwiming){transform.Rotate(Vector3.up * (Joystic_cordinates.x * 1.2f));}
					if (Joystic_cordinates.y > 0.5f)
                    {
                        // On land, walking moves y units per second along the facing direction
                        // unless the player touches water.
                        if (FindObjectOfType<MainGameScript>().Place != MainGameScript.Place_fisshing.Boat && !isWaterCollide)
                        {
                            Vector3 forward = new Vector3(0, 0, Joystic_cordinates.y);
                            forward = transform.TransformDirection(forward);
                            GetComponent<CharacterController>().Move(forward * Time.deltaTime);
                            Anims.Play("Walking");
                            IsWalking = true;
                        }
                        // In a boat, forward input plays the rowing or motor animation by boat
                        // type, aligns the player to HumanPoint and hides the rod.
                        if (FindObjectOfType<MainGameScript>().Place == MainGameScript.Place_fisshing.Boat && !isGetFish)
                        {
                            if (FindObjectOfType<Boat>().BoatType == Boat.Boat_type.Wiosla)
                            {
                                Anims.Play("BoatSwim");
                            }
                            if (FindObjectOfType<Boat>().BoatType == Boat.Boat_type.Silnik)
                            {
                                Anims.Play("MotoBoatSwim");
                            }
                            IsSwiming = true;
                            transform.rotation = FindObjectOfType<Boat>().HumanPoint.rotation;
                            FindObjectOfType<Rod>().HideShow(false);
                        }
                    }
                    else
                    {
                        IsWalking = false;
						IsSwiming = false;

                    }
                }
                else
                {
                    IsWalking = false;
					IsSwiming = false;
                }
            }
                   
            // A boat slower than 0.5 shows the rod when the stick is not pushed forward and pins
            // the player to FishingPoint, or to HumanPoint when there is none. A faster boat keeps
            // the player pinned to HumanPoint and stops the standing animations.
            if (FindObjectOfType<Boat>() != null)
            {

                if (FindObjectOfType<Boat>().speed < 0.5f)
                {
                    if (!FindObjectOfType<Rod>().isVisable)
                    {
                        if (Joystic_cordinates.y < 0.5f)
                        {
                            FindObjectOfType<Rod>().HideShow(true);
                        }
                    }
                    if (FindObjectOfType<Boat>().FishingPoint != null)
                    {
                        if (Joystic_cordinates.y < 0.5f)
                        {
                            transform.position = new Vector3(FindObjectOfType<Boat>().FishingPoint.position.x, transform.position.y, FindObjectOfType<Boat>().FishingPoint.position.z);
                        }
                    }
                    else
                    {
                        transform.position = new Vector3(FindObjectOfType<Boat>().HumanPoint.position.x, transform.position.y, FindObjectOfType<Boat>().HumanPoint.position.z);
                    }
					IsSwimingStop = true;
                }
                else
                {
                    transform.position = new Vector3(FindObjectOfType<Boat>().HumanPoint.position.x, transform.position.y, FindObjectOfType<Boat>().HumanPoint.position.z);
                    IsSwimingStop = false;
                }
            }
        }

    }

    /// <summary>
    /// Touching water returns the player to the last position recorded on a non-water hit and
    /// blocks walking; any other hit records the current position.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        isWaterCollide = false;
        if (hit.transform.tag == "Water")
        {
            isWaterCollide = true;
            transform.position = TempLastPosition;
        }
        else
        {
            TempLastPosition = transform.position;
        }
    }
 }
