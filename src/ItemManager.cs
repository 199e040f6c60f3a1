/*
 * Applies an item's effect from its table entry. ItemUse branches on the item type to add
 * currency, count a collection, start auto clicking or extend a buff, and reports the result
 * through Notify. Random and package boxes read a box table of weighted entries and call ItemUse
 * again for each item they yield, so boxes can nest. Amounts come from the item's value1 and
 * value2 fields, and each currency change is broadcast through EventManager after the player data
 * is updated.
 */
using UnityEngine;

using EVVONEX;

public class ItemManager : MonoBehaviour
{
	/// <summary>
	/// Holds the buff length read in the buff cases of ItemUse. Because it is static, it is shared
	/// across calls.
	/// </summary>
	private static double _duration;
	static G2_GameManager gm;
	
	//using_name
	static int _lang = 0;
	
	/// <summary>
	/// Caches the language index. Notify reloads it before each message, so a language change after
	/// start still shows.
	/// </summary>
	void Awake()
	{
		_lang = BF_Singleton_MonoBehaviour<EVVONEX.BF_App>.Instance.LoadLanguage();
	}
	
	public static void ItemUse(int itemID)
	{
		// This is recorded before the type switch, so items of unhandled types and every item
		// opened from a box are recorded too.
		EventManager.SetUsedItemID(itemID);

		switch((EVVONEX.ItemType)BF_Table.Instance.GetTblItem(itemID).itemType)
		{
		    case EVVONEX.ItemType.GoldCoupon:
				// Both bounds are ints here, so the roll runs from value1 up to, but not
				// including, value2.
				double _goldrandom = Random.RandomRange(BF_Table.Instance.GetTblItem(itemID).value1, BF_Table.Instance.GetTblItem(itemID).value2);
				// The roll is scaled by 1 + a bonus and truncated: a roll of 100 with a bonus of
				// 0.2 gives 120. Slot 5 is the gold bonus, slot 6 scales jewels and slot 7
				// coins.
				int _GCvalue = (int)(_goldrandom * (1f + BF_DataManager.Instance.playerData._EffectInfo[(int)Effect.IncGodlRate].value));
				BF_DataManager.Instance.playerData.gold += _GCvalue;
				EventManager.ChangeMoney(BF_DataManager.Instance.playerData.gold);
				Notify(itemID, _GCvalue);
				break;    
		    case EVVONEX.ItemType.JewelCoupon:
				int jewelrandom = Random.RandomRange(BF_Table.Instance.GetTblItem(itemID).value1, BF_Table.Instance.GetTblItem(itemID).value2);
				int _JCvalue = (int)(jewelrandom * (1f + BF_DataManager.Instance.playerData._EffectInfo[(int)Effect.IncJewelRate].value));
				BF_DataManager.Instance.playerData._jewel += _JCvalue;
				EventManager.ChangeJewel(BF_DataManager.Instance.playerData._jewel);
				Notify(itemID, _JCvalue);
				break;
            case EVVONEX.ItemType.CoinCoupon:
				int coinrandom = Random.RandomRange(BF_Table.Instance.GetTblItem (itemID).value1, BF_Table.Instance.GetTblItem (itemID).value2);
				int _CCvalue = (int)(coinrandom * (1f + BF_DataManager.Instance.playerData._EffectInfo[(int)Effect.IncCoinRate].value));
                BF_DataManager.Instance.playerData._coin += _CCvalue;
                EventManager.ChangeCoin(BF_DataManager.Instance.playerData._coin);
                Notify(itemID, _CCvalue);
                break;
			case EVVONEX.ItemType.GoldCouponFromMonster:
                int _goldFMvalue = GetGoldFromMonsterAmount(itemID);
                BF_DataManager.Instance.playerData.gold += _goldFMvalue;
                EventManager.ChangeMoney(BF_DataManager.Instance.playerData.gold);
                Notify(itemID, _goldFMvalue);
                break;
			case EVVONEX.ItemType.RandomBox:
				// value2 is the number of draws. value1 names the box table, which OpenRandomBox
				// reads.
				int randomBoxItemNum = BF_Table.Instance.GetTblItem (itemID).value2;
				OpenRandomBox (itemID, randomBoxItemNum);
				break;
			case EVVONEX.ItemType.Pakage:
				OpenPackageBox(itemID);
				break;
			case EVVONEX.ItemType.Collection:
				int _id = BF_Table.Instance.GetTblItem(itemID).value1;
				// value1 indexes the collection slots, so it must be below the 14 slots that
				// PlayerData creates.
				BF_DataManager.Instance.playerData._CollectionInfo[_id].currentValue++;
				Notify(itemID, 1);
				break;
			case EVVONEX.ItemType.AutoClick:
				float duration = BF_Table.Instance.GetTblItem(itemID).value1;
				float attackSpeed = BF_Table.Instance.GetTblItem(itemID).value2;
				// A scene object named World must carry a G2_GameManager. It is looked up again on
				// every use.
				gm = GameObject.Find("World").GetComponent<G2_GameManager>();
				gm.AutoClickItem(duration, attackSpeed);
				break;
			case EVVONEX.ItemType.Buff_battleship_damage:
				_duration = BF_Table.Instance.GetTblItem(itemID).value2;
				// The buff time adds to whatever remains, while BuffValue is replaced: a value1 of
				// 50 sets 0.5 whatever the earlier value was.
				BF_DataManager.Instance.playerData._buffInfo[(int)Buff.damage].time += _duration;
				BF_DataManager.Instance.playerData._buffInfo[(int)Buff.damage].BuffValue = (float)(BF_Table.Instance.GetTblItem(itemID).value1 * .01);
				EventManager.SetBuyBuff();
				Notify(itemID, 1);
				break;
			case EVVONEX.ItemType.Buff_dron_damage:
				_duration = BF_Table.Instance.GetTblItem(itemID).value2;
				BF_DataManager.Instance.playerData._buffInfo[(int)Buff.manual].time += _duration;
				BF_DataManager.Instance.playerData._buffInfo[(int)Buff.manual].BuffValue = (float)(BF_Table.Instance.GetTblItem(itemID).value1 * .01);
				EventManager.SetBuyBuff();
				Notify(itemID, 1);
				break;
		    default:
		        break;
		}
	}
	
	/// <summary>
	/// Builds cumulative ranges from the weights. For example, weights 30 and 70 give [0,30) and
	/// [30,100), with a total of 100. Each draw calls ItemUse for every range the roll falls in.
	/// </summary>
	private static void OpenRandomBox(int itemID, int dropnum)
	{
		int tableMaxnum = BF_Table.Instance.GetTblRandomBox (BF_Table.Instance.GetTblItem (itemID).value1).RandomItem.Length;
		int maxLength = 0;
		EVVONEX.RandomItem[] randomTable = BF_Table.Instance.GetTblRandomBox (BF_Table.Instance.GetTblItem (itemID).value1).RandomItem;
		EVVONEX.probTable[] probtable = new EVVONEX.probTable[tableMaxnum];
		for (int i = 0; i < tableMaxnum; i++) 
        {
			if (i == 0) 
            {
				probtable[i].probMin = 0;
				probtable[i].probMax = randomTable[i].prob;
			} 
            else 
            {
				probtable[i].probMin = probtable[i - 1].probMax;
				probtable[i].probMax = probtable[i - 1].probMax + randomTable[i].prob;
			}
			
			probtable[i].itemID = randomTable[i].itemID;
			// maxLength ends equal to the last probMax. So every roll in [0, maxLength) falls in
			// exactly one range, and an entry with weight 0 is never drawn.
			maxLength += randomTable[i].prob;
		}
		for(int j=0; j< dropnum; j++)
		{
			int randomValue = Random.Range(0, maxLength);
			for(int k=0; k < tableMaxnum; k++)
			{					
				if(randomValue >= probtable[k].probMin && randomValue < probtable[k].probMax)
				{
					// A drawn item can itself be a box, which is opened through the same
					// recursion.
					ItemUse(probtable[k].itemID);
				}
			}
		}
	}

    public static int GetGoldFromMonsterAmount(int itemID)
    {
        int goldFM=0;

        // Planet 2 with monster 3 gives t = 1 * 10 + 4 = 14. With a = 100 and b = 5, the hit
        // points are 10 * 14 + 5 = 145, and a roll of 50 then gives 72.5 before the gold bonus and
        // truncation.
        int p = BF_DataManager.Instance.playerData._planetID - 1;
        int m = BF_DataManager.Instance.playerData._monsterID + 1;

        int t = p * 10 + m;

        // A G2_Planet must be in the scene; otherwise FindObjectOfType returns null and reading
        // its fields throws.
        float a = FindObjectOfType<G2_Planet>()._a;
        float b = FindObjectOfType<G2_Planet>()._b;

        int monsterCurrentMaxhp = (int)((a / 10f) * t + b);
        double random = monsterCurrentMaxhp * Random.RandomRange(BF_Table.Instance.GetTblItem(itemID).value1, BF_Table.Instance.GetTblItem(itemID).value2) * 0.01;
        
        goldFM = (int)(random * (1f + BF_DataManager.Instance.playerData._EffectInfo[(int)Effect.IncGodlRate].value));
        
        return goldFM;
    }
    
	public static void UseGetGold(int amount)
	{
		BF_DataManager.Instance.playerData.gold += amount;
		EventManager.ChangeMoney(BF_DataManager.Instance.playerData.gold);
		// Both grants report through item 601, so that table entry's notify settings choose the
		// message.
		Notify(601, amount);
	}

	public static void UseGetCash(int amount)
	{
		BF_DataManager.Instance.playerData._jewel += amount;
		EventManager.ChangeJewel(BF_DataManager.Instance.playerData._jewel);
		Notify(601, amount);
	}
	//같은 종류안의 랜덤박스 - RandomBox_3001
	//boss랜덤박스1000프로 dropnum만큼 호출 itemID와 호출횟수
	//
	public static int GetRandomBoxItemID(int itemID,int dropnum)
	{
		int tableMaxnum = BF_Table.Instance.GetTblRandomBox (BF_Table.Instance.GetTblItem (itemID).value1).RandomItem.Length;
		int maxLength = 0;
		int tempGainItemId = 0;
		EVVONEX.RandomItem[] randomTable = BF_Table.Instance.GetTblRandomBox (BF_Table.Instance.GetTblItem (itemID).value1).RandomItem;
		EVVONEX.probTable[] probtable = new EVVONEX.probTable[tableMaxnum];
		for (int i = 0; i < tableMaxnum; i++) 
		{
			if (i == 0) 
			{
				probtable[i].probMin = 0;
				probtable[i].probMax = randomTable[i].prob;
			} 
			else 
			{
				probtable[i].probMin = probtable[i - 1].probMax;
				probtable[i].probMax = probtable[i - 1].probMax + randomTable[i].prob;
			}
			
			probtable[i].itemID = randomTable[i].itemID;
			maxLength += randomTable[i].prob;
		}
		for(int j=0; j< dropnum; j++)
		{
			int randomValue = Random.Range(0, maxLength);
			
			for(int k=0; k < tableMaxnum; k++)
			{					
				if(randomValue >= probtable[k].probMin && randomValue < probtable[k].probMax)
				{
					// Each draw overwrites the result, so only the last of the dropnum draws is
					// returned, and 0 is returned when dropnum is 0 or less. Nothing is applied to
					// the player here.
					tempGainItemId = probtable[k].itemID;
					
				}
			}
		}
		return tempGainItemId;
	}
	
	private static void OpenPackageBox(int itemID)
	{
		int tableMaxnum = BF_Table.Instance.GetTblRandomBox (BF_Table.Instance.GetTblItem (itemID).value1).RandomItem.Length;
		// 최대 랜덤 합계
		int maxLength = 0;
		EVVONEX.RandomItem[] randomTable = BF_Table.Instance.GetTblRandomBox (BF_Table.Instance.GetTblItem (itemID).value1).RandomItem;
		EVVONEX.probTable[] probtable = new EVVONEX.probTable[tableMaxnum];
		EVVONEX.ItemType randomBoxItemType = (EVVONEX.ItemType)BF_Table.Instance.GetTblRandomBox (BF_Table.Instance.GetTblItem (itemID).value1).itmeType;
		
		for (int i = 0; i < tableMaxnum; i++) 
		{
			if(i == 0)
			{
				probtable[i].probMin = 0;
				probtable[i].probMax = randomTable[i].prob;
			}else
			{
				probtable[i].probMin = probtable[i-1].probMax + 1;
				probtable[i].probMax = probtable[i-1].probMax + randomTable[i].prob;
			}
			
			probtable[i].itemID = randomTable[i].itemID;
			maxLength += randomTable[i].prob;
		}
		// No roll is made here: each entry of the box is used once, in table order, whatever its
		// weight.
		for(int i=0; i < tableMaxnum; i++)
		{
			ItemUse(probtable[i].itemID);
		}
	}

	private static void Notify(int itemID, int amount)
	{
		// notify holds a common string ID. A value of 0 or less makes the item silent.
		if (BF_Table.Instance.GetTblItem(itemID).notify > 0)
		{
			_lang = BF_App.Instance.LoadLanguage();
			string sprName = BF_Table.Instance.GetTblResource(BF_Table.Instance.GetTblItem(itemID).resourceID).resource;
			string text = BF_Table.Instance.GetTblStringCommon(BF_Table.Instance.GetTblItem(itemID).notify).language[_lang].str;
			
			// A notifyType of 1 goes to the line notifier; any other value goes to the box
			// notifier.
			if (BF_Table.Instance.GetTblItem(itemID).notifyType == 1)
			{
				Dradetix_NotifyManager.instance.AddTextLine(sprName, text, 3, false);
			}
			else
			{
				Dradetix_NotifyBoxManager.instance.AddTextBox(sprName, text, 2, false);
			}
			
			// The result is also collected when an exploration result screen exists.
			if (G2_ExplorationResultManager.instance != null)
			{
				G2_ExplorationResultManager.instance.Add(sprName, text, amount);
			}
		}
	}
}
