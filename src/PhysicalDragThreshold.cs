/*
 * Sets the EventSystem drag threshold from a physical distance, so a drag needs about the same
 * finger travel at any screen density.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PhysicalDragThreshold : MonoBehaviour {

    [SerializeField] EventSystem eventSystem;
    [SerializeField] float dragThresholdCM = 0.5f;
    const float inchToCm = 2.54f;

    // Use this for initialization
    void Start()
    {
        if (eventSystem == null)
        {
            eventSystem = FindObjectOfType<EventSystem>();
        }

        SetDragThreshold();
    }

    private void SetDragThreshold()
    {
        if (eventSystem != null)
        {
            // For example, 0.5 cm at 320 dpi gives 0.5 × 320 / 2.54 ≈ 62.99, which is cut to 62
            // pixels; a Screen.dpi of 0 gives 0.
            eventSystem.pixelDragThreshold = (int) (dragThresholdCM * Screen.dpi / inchToCm);
        }
    }
}
