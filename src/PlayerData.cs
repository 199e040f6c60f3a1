/*
 * Holds one player's progress and starting values: position in the planet and monster sequence,
 * currencies, damage and tap scalers, and fixed-size arrays of mission, lab, exploration, skill,
 * collection, effect and buff records. The constructor allocates every array slot, then init fills
 * in table IDs and prices read from BF_Table, so the table must be loaded before a PlayerData is
 * created. Other code indexes these arrays directly by slot, which ties it to the sizes fixed
 * here.
 */
using UnityEngine;

public class PlayerData : IUserData
{
	public int _planetID = 1;
	public int _monsterID = 0;
	public double _MonsterHP = 20;
	public int _btShipID = 1;
	public int _jewel = 0;
	public double _manualDamage = 0;
	public double _manualDamageNext = 11;
	public int _autoDamage = 0;

	public float _manualTapScaler = 1;
	public float _autoTapScaler = 1;
	public float _ActiveManualTapScaler  = 1;
	public float _ActiveAutoTapScaler  = 1;

	public float _manualCriticalProb = 1f;
	public float _manualCriticalDemageRate = 1.5f;
	public bool _isUnlockAutoTapPerSec = false;
	public bool _isUnlockAutoTap = false;

	public MisiionInfo[] _missionInfo;
	public LaboratoryInfo[] _LabInfo;
	public ExplorationInfo[] _ExplorationInfo;
	public SkillInfo[] _SkillInfo;
	public CollectionInfo[] _CollectionInfo;
	public EffectInfo[] _EffectInfo;
	public BuffInfo[] _buffInfo;

	public int _coin = 0;
	public bool _isBoss = false;
	public float _clickAmountForSupportShip = 0;
	public float _clickAmountForGoldMonster = 0;
	public int _lockSkillNum = 5;
	public PlayerData()
	{
		_planetID = 1;
		_monsterID = 0;
		_MonsterHP = 20;

		/// 보석초기값, 
		///  0개
		_jewel = 0;
		
		// Starting manual and auto damage come from lab rows 2001 and 4001, the same rows that
		// init uses for lab slots 1 and 3.
		_manualDamage =  BF_Singleton<EVVONEX.BF_Table>.Instance.GetTblLab(2001).itemValue1;
		_manualDamageNext = 11; 

		_autoDamage = BF_Singleton<EVVONEX.BF_Table>.Instance.GetTblLab(4001).itemValue1; 

		_manualTapScaler = 1;
		_autoTapScaler = 1;

		_ActiveManualTapScaler = 1;
		_ActiveAutoTapScaler = 1;

		_manualCriticalProb = 1f;
		_manualCriticalDemageRate = 1.5f;

		// The slot counts are fixed: 7 missions, 8 labs, 7 explorations, 5 skills, 14 collections,
		// 15 effects and 2 buffs. An index outside these, such as a skill button _SkillID of 5, is
		// out of range.
		_missionInfo = new MisiionInfo[7];
		
		for (int i = 0; i < 7; i++)
		{
			_missionInfo[i] = new MisiionInfo();
		}
		
		_LabInfo = new LaboratoryInfo[8];
		for (int i = 0; i < 8; i++)
		{
			
			_LabInfo[i] = new LaboratoryInfo();
		}

		_ExplorationInfo = new ExplorationInfo[7];
		for (int i = 0; i < 7; i++)
		{
			_ExplorationInfo[i] = new ExplorationInfo();
		}
		_SkillInfo = new SkillInfo[5];
		for (int i = 0; i < 5; i++)
		{
			_SkillInfo[i] = new SkillInfo();
		}

		_CollectionInfo = new CollectionInfo[14];
		for (int i = 0; i < 14; i++)
		{
			_CollectionInfo[i] = new CollectionInfo();
		}

		// Effect and buff slots are only allocated here; init leaves them at the values of a new
		// EffectInfo and BuffInfo.
		_EffectInfo = new EffectInfo[15];
		for (int i = 0; i < 15; ++i)
		{
			_EffectInfo[i] = new EffectInfo();
		}

		_buffInfo = new BuffInfo[2];
		for (int i = 0; i < 2; ++i)
		{
			_buffInfo[i] = new BuffInfo();
		}

		// init runs after every slot exists, because it writes into the elements of each array.
		init();
	}

	void init()
	{
		// missionInfo

		_missionInfo[0].missionID = 1001;
		// Mission slot n uses ID (n + 1) * 1000 + 1, with its target taken from that mission's
		// repeatValue. Only the first mission starts at 1 instead of 0.
		_missionInfo[0].currentValue = 1;
		_missionInfo[0].targetValue = BF_Singleton<EVVONEX.BF_Table>.Instance.GetTblMissionFormula(1001).repeatValue;
		
		_missionInfo[1].missionID = 2001;
		_missionInfo[1].currentValue = 0;
		_missionInfo[1].targetValue = BF_Singleton<EVVONEX.BF_Table>.Instance.GetTblMissionFormula(2001).repeatValue;
		
		_missionInfo[2].missionID = 3001;
		_missionInfo[2].currentValue = 0;
		_missionInfo[2].targetValue = BF_Singleton<EVVONEX.BF_Table>.Instance.GetTblMissionFormula(3001).repeatValue;

		_missionInfo[3].missionID = 4001;
		_missionInfo[3].currentValue = 0;
		_missionInfo[3].targetValue = BF_Singleton<EVVONEX.BF_Table>.Instance.GetTblMissionFormula(4001).repeatValue;

		_missionInfo[4].missionID = 5001;
		_missionInfo[4].currentValue = 0;
		_missionInfo[4].targetValue = BF_Singleton<EVVONEX.BF_Table>.Instance.GetTblMissionFormula(5001).repeatValue;

		_missionInfo[5].missionID = 6001;
		_missionInfo[5].currentValue = 0;
		_missionInfo[5].targetValue = BF_Singleton<EVVONEX.BF_Table>.Instance.GetTblMissionFormula(6001).repeatValue;

		_missionInfo[6].missionID = 7001;
		_missionInfo[6].currentValue = 0;
		_missionInfo[6].targetValue = BF_Singleton<EVVONEX.BF_Table>.Instance.GetTblMissionFormula(7001).repeatValue;


		//lab info
		_LabInfo[0].labID = 1001;
		// Lab slot 0 starts at level 0 and the others at level 1. Each slot's price comes from the
		// lab row with the same ID.
		_LabInfo[0].level = 0;
		_LabInfo[0].reqGold = BF_Singleton<EVVONEX.BF_Table>.Instance.GetTblLab(1001).price;
		
		_LabInfo[1].labID = 2001;
		_LabInfo[1].level = 1;
		_LabInfo[1].reqGold = BF_Singleton<EVVONEX.BF_Table>.Instance.GetTblLab(2001).price;
		_LabInfo[1].missionListID = 0;
		
		_LabInfo[2].labID = 3001;
		_LabInfo[2].level = 1;
		_LabInfo[2].reqGold = BF_Singleton<EVVONEX.BF_Table>.Instance.GetTblLab(3001).price;
		// Lab slots 2 to 6 link to skill slots 0 to 4 through skillID.
		_LabInfo[2].skillID = 0;
		
		_LabInfo[3].labID = 4001;
		_LabInfo[3].level = 1;
		_LabInfo[3].reqGold = BF_Singleton<EVVONEX.BF_Table>.Instance.GetTblLab(4001).price;
		_LabInfo[3].skillID = 1;
		
		_LabInfo[4].labID = 5001;
		_LabInfo[4].level = 1;
		_LabInfo[4].reqGold = BF_Singleton<EVVONEX.BF_Table>.Instance.GetTblLab(5001).price;
		_LabInfo[4].skillID = 2;
		
		_LabInfo[5].labID = 6001;
		_LabInfo[5].level = 1;
		_LabInfo[5].reqGold = BF_Singleton<EVVONEX.BF_Table>.Instance.GetTblLab(6001).price;
		_LabInfo[5].skillID = 3;
		
		_LabInfo[6].labID = 7001;
		_LabInfo[6].level = 1;
		_LabInfo[6].reqGold = BF_Singleton<EVVONEX.BF_Table>.Instance.GetTblLab(7001).price;
		_LabInfo[6].skillID = 4;
		
		_LabInfo[7].labID = 8001;
		_LabInfo[7].level = 1;
		_LabInfo[7].reqGold = BF_Singleton<EVVONEX.BF_Table>.Instance.GetTblLab(8001).price;


		// ExplorationInfo

		_ExplorationInfo[0].ExpID = 1001;
		// Every exploration starts with a gold cost of 1.
		_ExplorationInfo[0].reqGold = 1;

		_ExplorationInfo[1].ExpID = 2001;
		_ExplorationInfo[1].reqGold = 1;

		_ExplorationInfo[2].ExpID = 3001;
		_ExplorationInfo[2].reqGold = 1;

		_ExplorationInfo[3].ExpID = 4001;
		_ExplorationInfo[3].reqGold = 1;

		_ExplorationInfo[4].ExpID = 5001;
		_ExplorationInfo[4].reqGold = 1;

		_ExplorationInfo[5].ExpID = 6001;
		_ExplorationInfo[5].reqGold = 1;

		_ExplorationInfo[6].ExpID = 7001;
		_ExplorationInfo[6].reqGold = 1;


		// CollectionInfo

		_CollectionInfo[0].collectionID = 1001;
		// Collection slot n holds ID (n + 1) * 1000 + 1, up to 14001 in slot 13. ItemManager adds
		// to these slots by index.
		_CollectionInfo[1].collectionID = 2001;
		_CollectionInfo[2].collectionID = 3001;
		_CollectionInfo[3].collectionID = 4001;
		_CollectionInfo[4].collectionID = 5001;
		_CollectionInfo[5].collectionID = 6001;
		_CollectionInfo[6].collectionID = 7001;
		_CollectionInfo[7].collectionID = 8001;
		_CollectionInfo[8].collectionID = 9001;
		_CollectionInfo[9].collectionID = 10001;
		_CollectionInfo[10].collectionID = 11001;
		_CollectionInfo[11].collectionID = 12001;
		_CollectionInfo[12].collectionID = 13001;
		_CollectionInfo[13].collectionID = 14001;


		//Skil id 1001:poke, 2001:boom, 3001:c, 4001:spin
		
		//min batlleship
		_SkillInfo[0].skillNom = 1;
		// A skill's jewel price is itemValue2 of the lab row linked to it through skillID, so lab
		// 3001 prices skill slot 0.
		_SkillInfo[0].reqMoney = BF_Singleton<EVVONEX.BF_Table>.Instance.GetTblLab (3001).itemValue2;
		
		//poke
		_SkillInfo[1].skillNom = 1001;
		_SkillInfo[1].reqMoney = BF_Singleton<EVVONEX.BF_Table>.Instance.GetTblLab (4001).itemValue2;
		
		//boom
		_SkillInfo[2].skillNom = 2001;
		_SkillInfo[2].reqMoney = BF_Singleton<EVVONEX.BF_Table>.Instance.GetTblLab (5001).itemValue2;
		
		//ultimate boom
		_SkillInfo[3].skillNom = 3001;
		// Slot 4 is given only a skillNom below, so its reqMoney stays at the value of a new
		// SkillInfo.
		_SkillInfo[3].reqMoney = BF_Singleton<EVVONEX.BF_Table>.Instance.GetTblLab (6001).itemValue2;
		
		//spin
		_SkillInfo[4].skillNom = 4001;
	}

}
