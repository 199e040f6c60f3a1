/*
 * Once a second, counts lab upgrades that the player's gold can pay for and checks whether coins
 * cover the enchant cost for the current ship. The tab badge shows if either holds.
 */
using UnityEngine;
using EVVONEX;

public class G2_LabNotify : MonoBehaviour {

	public GameObject 	 _tabbNotify;
	public int      _num;
	public bool		_enchant;

	int _curTblID = 0;
	int _curCoin = 0;
	int _reqCoin = 0;

	double _reqGold = 0;
	double _currentGold = 0;

	void OnEnable ()
	{

		EventManager.OnCheckEverySecound += Check;
	}
	void OnDisable()
	{
		EventManager.OnCheckEverySecound -= Check;
	}
	
	void Check()
	{
		_num = 0;

		//선원육성 갯수 파악.
		_curTblID = BF_DataManager.Instance.playerData._LabInfo[(int)LabType.IncAttackDemage].labID;
		// The attack damage upgrade is counted on gold alone, with no unlock condition.
		_reqGold  = BF_DataManager.Instance.playerData._LabInfo[(int)LabType.IncAttackDemage].reqGold;
		_currentGold = BF_DataManager.Instance.playerData.gold;
		if (_currentGold >= _reqGold) {
						_num++;
				}

		// Entries 2 to 6 also need their skill unlocked at index i - 2, so entry 2 pairs with
		// skill 0 and entry 6 with skill 4.
		for (int i = 2; i < 7; i++) {
						_curTblID = BF_DataManager.Instance.playerData._LabInfo [i].labID;
						_reqGold = BF_DataManager.Instance.playerData._LabInfo [i].reqGold;
						_currentGold = BF_DataManager.Instance.playerData.gold;
						if (_currentGold >= _reqGold && BF_DataManager.Instance.playerData._SkillInfo [i - 2].isUnlock) {
								_num++;
						}
				}

		//인챈트 파악.
		  _curCoin = BF_DataManager.Instance.playerData._coin;
		  _reqCoin = BF_Table.Instance.GetTblEnchant (BF_DataManager.Instance.playerData._btShipID).reqNum;

		// _enchant is set again every tick, so the badge drops once coins fall below the table's
		// reqNum and no upgrade is affordable.
		if(_curCoin >= _reqCoin)
		{
			_enchant = true;
		}
		else
		{
			_enchant = false;
		}
		NotifyEnable ();
	}
	
	void NotifyEnable()
	{
		if(_num > 0 || _enchant)
		{
			_tabbNotify.SetActive(true);
		}
		else if(_num == 0 && !_enchant)
		{
			_tabbNotify.SetActive(false);
		}
	}

}
