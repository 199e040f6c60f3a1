/*
 * Stretches this popup's RectTransform to fill its parent with zero margins, then hides it, all in
 * Awake, so it starts inactive.
 */
using UnityEngine;
using EVVONEX;

public class Dradetix_IniitPopup : MonoBehaviour {
    void Awake()
    {
        RectTransform rt = transform.GetComponent<RectTransform>();

        rt.anchorMax = new Vector2(1, 1);
        rt.anchorMin = new Vector2(0, 0);
        rt.offsetMax = new Vector2(0, 0);
        rt.offsetMin = new Vector2(0, 0);

        transform.gameObject.SetActive(false);
    }
    // Use this for initialization
    void Start ()
    {
    }
}
