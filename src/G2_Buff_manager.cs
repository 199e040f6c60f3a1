/*
 * Shows buff indicator objects after a buff purchase. While enabled, it listens to the buy-buff
 * event, and Refresh switches on _buff1 if the damage buff has time left and _buff2 if the manual
 * buff does.
 */
using UnityEngine;
using EVVONEX;
using UnityEngine.UI;

public class G2_Buff_manager : MonoBehaviour {
    public GameObject _buff1;
    public GameObject _buff2;

    void OnEnable()
    {
        EventManager.OnBuyBuff = (EventManager.BuyBuff)System.Delegate.Combine(EventManager.OnBuyBuff, new EventManager.BuyBuff(Refresh));
    }

    void OnDisable()
    {
        EventManager.OnBuyBuff = (EventManager.BuyBuff)System.Delegate.Remove(EventManager.OnBuyBuff, new EventManager.BuyBuff(Refresh));
    }

    void Refresh()
    {
        if(BF_DataManager.Instance.playerData._buffInfo[(int)Buff.damage].time > 0)
        {
            _buff1.SetActive(true);
        }

        if (BF_DataManager.Instance.playerData._buffInfo[(int)Buff.manual].time > 0)
        {
            _buff2.SetActive(true);
        }
    }
}
