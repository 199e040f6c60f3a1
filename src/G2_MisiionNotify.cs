/*
 * On each firing of the per-second check event, counts how many of the first seven missions have
 * reached their target, and shows the Notify object while at least one has.
 */
using UnityEngine;
using UnityEngine.UI;
using EVVONEX;

public class G2_MisiionNotify : MonoBehaviour
{
    public GameObject Notify;
    public int _num;

    int _curTblID;
    int _missionCurrent;
    int _missionTarget;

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
        // The count restarts on every tick. A mission with current 5 against target 5 counts as
        // done; one with 4 against 5 does not.
        _num = 0;
        for (int i = 0; i < 7; i++)
        {
            _curTblID = BF_Singleton<BF_DataManager>.Instance.playerData._missionInfo[i].missionID;
            _missionCurrent = BF_Singleton<BF_DataManager>.Instance.playerData._missionInfo[i].currentValue;
            _missionTarget = BF_Singleton<BF_DataManager>.Instance.playerData._missionInfo[i].targetValue;

            if (_missionCurrent >= _missionTarget)
            {
                _num += 1;
            }
        }

        NotifyEnable(_num);
    }

    void NotifyEnable(int n)
    {
        // The notification is driven only by the count, so it hides again as soon as no mission is
        // complete.
        if (n > 0) Notify.SetActive(true);
        else if (n == 0) Notify.SetActive(false);
    }
}
