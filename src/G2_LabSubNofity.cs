/*
 * Mirrors the lab tab's notification state onto two sub badges on each once-per-second event while
 * enabled: the lab badge shows when _tabNotify._num is positive, and the enchant badge follows
 * _tabNotify._enchant.
 */
using UnityEngine;
using EVVONEX;

public class G2_LabSubNofity : MonoBehaviour {

    public G2_LabNotify _tabNotify;
    public GameObject _labSubNotify;
    public GameObject _enchantSubNotify;

    private void OnEnable()
    {
        EventManager.OnCheckEverySecound += Check;
    }
    private void OnDisable()
    {
        // Pairs with the OnEnable subscription, so a disabled object receives no checks.
        EventManager.OnCheckEverySecound -= Check;
    }

    void Check()
    {
        if (_tabNotify._num > 0)
        {
            this._labSubNotify.SetActive(true);
        }
        else
        {
            _labSubNotify.SetActive(false);
        }
        if (_tabNotify._enchant)
        {
            _enchantSubNotify.SetActive(true);
        }
        else
        {
            _enchantSubNotify.SetActive(false);
        }
    }
}
