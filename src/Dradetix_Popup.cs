/*
 * Keeps one main window shown at a time, plus one optional sub window, by setting their
 * GameObjects active. The last Awake sets the static instance. The static isActive flag backs
 * IsShow.
 */
using UnityEngine;

public class Dradetix_Popup : MonoBehaviour
{
    public GameObject           showWnd;
    public static Dradetix_Popup     instance;
    private static bool         isActive;

    public bool isSub;
    public GameObject _subWnd;

    

    void Awake()
    {
        isActive = false;
        instance = this;
    }

    public void Show(GameObject wnd)
    {
        // Null and the popup's own object are ignored. Otherwise the previous window is hidden
        // first.
        if(wnd != null && wnd != instance.transform.gameObject)
        {
            if (showWnd != null)
                showWnd.SetActive(false);

            showWnd = wnd;
            showWnd.SetActive(true);
            isActive = true;
        }
    }

    public void ShowSub(GameObject wnd)
    {
        if (wnd != null)
        {
            _subWnd = wnd;
            wnd.SetActive(true);
            isSub = true;
        }
    }

    public void Hide()
    {
        // Needs a window shown through Show, since showWnd is used here without a null check.
        showWnd.SetActive(false);
        showWnd = null;
        isActive = false;
    }

    public void Hide(GameObject wnd)
    {
        wnd.SetActive(false);
        wnd = null;
        // The flag clears even when wnd is not the window from Show.
        isActive = false;
    }

    public void HideSub()
    {
        _subWnd.SetActive(false);
        _subWnd = null;
        isSub = false;
    }

    public void HideSub(GameObject wnd)
    {
        if (wnd != null)
        {
            wnd.SetActive(false);
            wnd = null;
            isSub = false;
        }
    }

    public static bool IsShow
    {
        get
        {
            if (isActive)
                return true;

            return false;
        }
    }
}
