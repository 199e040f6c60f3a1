/*
 * While enabled, each EventManager.OnCheckEverySecound event shows _missionSubNotify when
 * _tabNotify._num is above zero and hides it otherwise. The handler is removed on disable.
 */
using UnityEngine;

public class G2_MissionSubNotify : MonoBehaviour {

    public G2_MisiionNotify _tabNotify;
    public GameObject _missionSubNotify;
   
    void OnEnable()
    {
        EventManager.OnCheckEverySecound += Check;
    }
    void OnDisable()
    {
        EventManager.OnCheckEverySecound -= Check;
    }
    void Check()
    {
        if (_tabNotify._num > 0)
        {
            _missionSubNotify.SetActive(true);
        }
        else
        {
            _missionSubNotify.SetActive(false);
        }
    }
}
