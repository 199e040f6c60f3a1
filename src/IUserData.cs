using System;

/// <summary>
/// Base of the saved player data; the slot classes below are the entries of PlayerData's arrays.
/// </summary>
[Serializable]
public class IUserData
{
	public double gold = 0;
}

[Serializable]
public class MisiionInfo
{
	public int missionID;
	public int currentValue;
	public int targetValue;
}

[Serializable]
public class LaboratoryInfo
{
	public int labID;
	public int level;
	public double reqGold;
	// -1 means the lab feeds no mission or unlocks no skill.
	public int missionListID = -1;
	public int skillID = -1;
}

[Serializable]
public class ExplorationInfo
{
	public int ExpID;
	public double reqGold;
	public double time;
}

[Serializable]
public class SkillInfo
{
	public int skillNom;
	public int reqMoney;
	public bool isUnlock;
}

[Serializable]
public class CollectionInfo
{
	public int collectionID;
	public int currentValue;
}

[Serializable]
public class EffectInfo
{
	public float value;
}

[Serializable]
public class BuffInfo
{
	public double time;
	public float BuffValue;
}
