/*
 * Spawns a pooled fly effect at this object's position when an item is used, and picks the pool by
 * the item's table type. It listens to EventManager.OnUsedItemID only while enabled. _isUse works
 * as a one-shot switch.
 */
using UnityEngine;
using EVVONEX;

public class Dradetix_ItemFlyEft : MonoBehaviour {

    public bool _isUse;
    void OnEnable()
    {
        EventManager.OnUsedItemID += Flyitem;
    }

    void OnDisable()
    {
        EventManager.OnUsedItemID -= Flyitem;
    }

    void Flyitem(int itemID)
    {
        if (!_isUse)
            return;
        GameObject itemObj = null;

        ItemType iType = (ItemType)BF_Singleton<BF_Table>.Instance.GetTblItem(itemID).itemType;

        switch (iType)
        {
            case ItemType.GoldCoupon:
                itemObj = Singleton<ObjectPool>.Instance.PopFromPool("Fly_Eft_Gold");
                break;
            case ItemType.JewelCoupon:
                itemObj = Singleton<ObjectPool>.Instance.PopFromPool("Fly_Eft_Jewel");
                break;
            case ItemType.CoinCoupon:
                itemObj = Singleton<ObjectPool>.Instance.PopFromPool("Fly_Eft_Coin");
                break;
            case ItemType.Collection:
                itemObj = Singleton<ObjectPool>.Instance.PopFromPool("Fly_Eft_Collection");
                break;
            case ItemType.GoldCouponFromMonster:
                itemObj = Singleton<ObjectPool>.Instance.PopFromPool("Fly_Eft_Gold");
                break;
            // RandomBox and unlisted types leave itemObj null, so nothing spawns and _isUse stays
            // true.
            case ItemType.RandomBox:
                break;
        }

        if (itemObj != null && _isUse)
        {
            itemObj.transform.position = this.transform.position;
            itemObj.SetActive(true);

            // With the switch cleared, later item events are ignored until _isUse is set true
            // again.
            _isUse = false;
        }
        
        
    }
}
