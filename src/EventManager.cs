/*
 * A static hub of game-wide notifications. Handlers subscribe to the static events and delegate
 * fields, and code raises each one through its matching static method. Every raiser checks for
 * null first, so raising with no subscribers does nothing instead of throwing. The three
 * delegate-typed fields are plain public fields, so any code can replace or invoke them directly,
 * while the events can only be raised from inside this class. Handlers run synchronously in
 * subscription order, and an exception in one stops the rest.
 */
using System;
using EVVONEX;
using UnityEngine;

/// <summary>
/// Game-wide events and their raisers.
/// </summary>
public static class EventManager
{
    /// <summary>
    /// These three delegate types take no parameters and back the plain fields below.
    /// </summary>
    public delegate void BtShipChangeDone();
    public delegate void DronChangeDone();
    public delegate void BuyBuff();

    /// <summary>
    /// Plain fields: assigning with "=" replaces every earlier subscriber, so subscribers add with
    /// "+=".
    /// </summary>
    public static BtShipChangeDone OnBtShipChangeDone;
    public static DronChangeDone OnDronChangeDone;
    public static BuyBuff OnBuyBuff;

    /// <summary>
    /// Money is carried as a double, while jewels and coins are ints.
    /// </summary>
    public static event Action<double> _onChangeMoney;
    public static event Action<int> _onChangeJewel;
    public static event Action<int> _onChangeCoin;
    public static event Action<int> OnUsedItemID;
    /// <summary>
    /// Carries the damage amount, whether it was critical, and the bullet type.
    /// </summary>
    public static event Action<int, bool, BulletType> OnMonsterGetDemage;
    public static event Action OnCheckEverySecound;
    /// <summary>
    /// Raised from BF_App.Start, after the listeners' OnEnable.
    /// </summary>
    public static event Action OnPlaydataLoaded;
    public static event Action OnExpResultColse;
    public static event Action OnSkillChange;
    public static event Action OnLabTxt;
#pragma warning disable 0067 // nothing in these scripts raises it
    public static event Action OnDronStart;
#pragma warning restore 0067
    public static event Action OnDronEnd;
    /// <summary>
    /// BF_DataManager subscribes RefreshEffect in its constructor, so a raise before
    /// BF_DataManager.Instance is first used refreshes nothing.
    /// </summary>
    public static event Action _onEffectChange;
    public static event Action<string> _onGPGSLogined;
    public static event Action<GameObject> _onBossDie;
    public static event Action<GameObject> _onMonsterDie;
    public static event Action _onMonsterOn;
    public static event Action<Color32, float, FadeType> _onFadeColor;
    public static event Action _onIncAllDeamgeStart;
    public static event Action _onIncAllDeamgeEnd;
    public static event Action _onUnLockSkill;
    public static event Action _onDronChange;
    public static event Action _onStarCraftAttak;
    public static event Action _onDronHit2;

    public static void ChangeMoney(double money) { if (_onChangeMoney != null) _onChangeMoney(money); }
    public static void ChangeJewel(int jewel) { if (_onChangeJewel != null) _onChangeJewel(jewel); }
    public static void ChangeCoin(int coin) { if (_onChangeCoin != null) _onChangeCoin(coin); }
    public static void SetUsedItemID(int itemID) { if (OnUsedItemID != null) OnUsedItemID(itemID); }
    /// <summary>
    /// Invokes the plain OnBuyBuff delegate field.
    /// </summary>
    public static void SetBuyBuff() { if (OnBuyBuff != null) OnBuyBuff(); }
    public static void SetMonsterDemage(int damage, bool isCritical, BulletType type) { if (OnMonsterGetDemage != null) OnMonsterGetDemage(damage, isCritical, type); }
    public static void SetCheckEverySecound() { if (OnCheckEverySecound != null) OnCheckEverySecound(); }
    public static void SetPlaydataLoaded() { if (OnPlaydataLoaded != null) OnPlaydataLoaded(); }
    public static void SetOnExpResultColse() { if (OnExpResultColse != null) OnExpResultColse(); }
    public static void SetSkillChange() { if (OnSkillChange != null) OnSkillChange(); }
    public static void LabRefesh() { if (OnLabTxt != null) OnLabTxt(); }
    public static void DronAttackEnd() { if (OnDronEnd != null) OnDronEnd(); }
    public static void SetEffectChange() { if (_onEffectChange != null) _onEffectChange(); }
    public static void SetGPGSLogined(string authCode) { if (_onGPGSLogined != null) _onGPGSLogined(authCode); }
    /// <summary>
    /// The die events pass along the planet object given by the caller.
    /// </summary>
    public static void SetBossDie(GameObject planet) { if (_onBossDie != null) _onBossDie(planet); }
    public static void SetMonsterDie(GameObject planet) { if (_onMonsterDie != null) _onMonsterDie(planet); }
    public static void SetMonsterOn() { if (_onMonsterOn != null) _onMonsterOn(); }
    public static void SetFadeColor(Color32 color, float time, FadeType type) { if (_onFadeColor != null) _onFadeColor(color, time, type); }
    public static void SetOnIncAllDeamgeStart() { if (_onIncAllDeamgeStart != null) _onIncAllDeamgeStart(); }
    public static void SetOnIncAllDeamgeEnd() { if (_onIncAllDeamgeEnd != null) _onIncAllDeamgeEnd(); }
    public static void SetOnUnLockSkill() { if (_onUnLockSkill != null) _onUnLockSkill(); }
    public static void SetDronChange() { if (_onDronChange != null) _onDronChange(); }
    /// <summary>
    /// Despite its "On" prefix this method is the raiser, and the event it raises is
    /// _onStarCraftAttak.
    /// </summary>
    public static void OnStarCraftAttak() { if (_onStarCraftAttak != null) _onStarCraftAttak(); }
    public static void DronHit2() { if (_onDronHit2 != null) _onDronHit2(); }
}
