/*
 * Runs the player ship's attacks. A screen touch calls Click, which builds tap damage from player
 * data and fires a left and right bullet from cached pivot points. Coroutine skills add drone
 * volleys, a timed tap multiplier, a one-off plasma shot, a jewel-paid damage boost and auto
 * clicking. These skills steer Click through shared multipliers on player data: _manualTapScaler
 * selects the bullet pair and _ActiveManualTapScaler scales the damage. Pivot positions are read
 * by object name when the ship-change and drone-change events fire. They must be set before
 * bullets are placed at them.
 */
using System.Collections;
using EVVONEX;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class G2_Charactor : MonoBehaviour {

    [Header("[Manager]")]
    public G2_Planet _enermy;
    public Dradetix_SoundManager _sm;
    
    [Header("[Effect]")]
    public ParticleSystem _clickEft;
    public ParticleSystem _fireEftCenter;
    public GameObject _eft_plasma;

    public float _limitTime = 5f;

    /// <summary>
    /// Holds the damage of the current tap. Click writes it and copies it into the right bullet
    /// within the same call.
    /// </summary>
    private int tempDamage;

    /// <summary>
    /// Coroutine handles kept so the paid skills can be stopped from outside. _autoAttackSub holds
    /// only the most recent inner clicking run.
    /// </summary>
    private Coroutine _dualattack;
    private Coroutine _autoAttack;
    private Coroutine _autoAttackSub;

    /// <summary>
    /// World positions cached by the pivot init methods. They stay at zero until a change event or
    /// the drone skill fills them.
    /// </summary>
    private Vector3 _SC_Pivot_L;
    private Vector3 _SC_Pivot_R;
    private Vector3 _SC_Pivot_Center;
    private Vector3 _Dron_Pivot_L;
    private Vector3 _Dron_Pivot_R;

    /// <summary>
    /// Each flag makes a second start of its skill do nothing while one is running. _isOnSkill05 is
    /// shared by ActiveAutoClick and StartAutoClick, so either one blocks the other.
    /// </summary>
    private bool _isOnSkill01;
    private bool _isOnSkill03;
    private bool _isOnSkill04;
    private bool _isOnSkill05;
    private bool _isOnSkill06;

    private bool _isOnStopWatch;

    public bool _isOnDron;

    /// <summary>
    /// The lambda is stored so that OnDestroy can unsubscribe the same delegate instance.
    /// </summary>
    private System.Action<Vector3> _onTouchDown;

    void Awake() {
        // The listener is registered in Awake and removed only in OnDestroy, so touches keep
        // firing while the component is disabled.
        AddTouchListener();
    }

    void Start()
    {
        // Both multipliers start at 1, the neutral value in every damage product that reads them.
        BF_DataManager.Instance.playerData._manualTapScaler = 1;
        BF_DataManager.Instance.playerData._ActiveManualTapScaler = 1;
    }

    private void AddTouchListener() {
        _onTouchDown = (pos) => {

            // Multiplying by 1f leaves the full screen size, so only touches past the right or top
            // edge are skipped; negative coordinates pass.
            if (pos.x < Screen.width * 1f && pos.y < Screen.height * 1f)
            {
                // ScreenToWorldPoint takes z as the distance from the camera. Effect z minus
                // camera z puts the point on the effect's plane: with the camera at −10 and the
                // effect at 0 the distance is 10.
                Vector3 spos = new Vector3(pos.x, pos.y, -Camera.main.transform.position.z + _clickEft.transform.position.z);
                Vector3 wpos = Camera.main.ScreenToWorldPoint(spos);
                _clickEft.transform.position = new Vector3(wpos.x, wpos.y, 0);
                // Clearing drops the previous particles so the effect restarts at the new spot.
                _clickEft.Clear();
                Click();
            }
        };
        InputTouch.onTouchDown += _onTouchDown;
    }

    void OnDestroy() {
        InputTouch.onTouchDown -= _onTouchDown;
    }

    void OnEnable() {
        // Subscribed only while enabled, so pivots are refreshed whenever a ship or drone change
        // finishes.
        EventManager.OnBtShipChangeDone = (EventManager.BtShipChangeDone)System.Delegate.Combine(EventManager.OnBtShipChangeDone, new EventManager.BtShipChangeDone(BtShipPivotInit));
        EventManager.OnDronChangeDone = (EventManager.DronChangeDone)System.Delegate.Combine(EventManager.OnDronChangeDone, new EventManager.DronChangeDone(DronPivotInit));
    }
    void OnDisable() {
        EventManager.OnBtShipChangeDone = (EventManager.BtShipChangeDone)System.Delegate.Remove(EventManager.OnBtShipChangeDone, new EventManager.BtShipChangeDone(BtShipPivotInit));
        EventManager.OnDronChangeDone = (EventManager.DronChangeDone)System.Delegate.Remove(EventManager.OnDronChangeDone, new EventManager.DronChangeDone(DronPivotInit));
    }
    private void BtShipPivotInit() {

        // Only Pivot_L is checked. Pivot_R and Pivot_Center are then looked up without a check, so
        // all three must exist together.
        if (GameObject.Find("Pivot_L")) {
            _SC_Pivot_L = GameObject.Find("Pivot_L").transform.position;
            _SC_Pivot_R = GameObject.Find("Pivot_R").transform.position;
            _SC_Pivot_Center = GameObject.Find("Pivot_Center").transform.position;
            }

        // The plasma effect is found by name once and then kept in the field.
        if (_fireEftCenter == null) {
            _fireEftCenter = GameObject.Find("Effect_AttackAtOnece").GetComponent<ParticleSystem>();
        }
    }

    private void DronPivotInit() {
        if (GameObject.Find("DronPivot_L")) {
            _Dron_Pivot_L = GameObject.Find("DronPivot_L").transform.position;
            _Dron_Pivot_R = GameObject.Find("DronPivot_R").transform.position;
        }
    }

    private void Click() {
        // These counters rise on every Click, and auto-click skills call Click too.
        BF_DataManager.Instance.playerData._clickAmountForSupportShip++;
        BF_DataManager.Instance.playerData._clickAmountForGoldMonster++;

        _clickEft.Play();

        _sm.AttackNormalSnd();
        bool isCritical = false;
        // The int overload of Random.Range excludes the max, so prop is 1–99. With chances of 10 +
        // 5, a critical happens for 15 of the 99 values.
        int prop = Random.Range(1, 100);
        // upGradEft2 is read as a percentage: 20 gives a factor of 1.2.
        float dragenergyUpgradeValue = 1f + BF_Table.Instance.GetTblEnchant(BF_DataManager.Instance.playerData._btShipID).upGradEft2 / 100.0f;   
        if (prop <= BF_DataManager.Instance.playerData._EffectInfo[(int)Effect.IncCreaticalProb].value + BF_DataManager.Instance.playerData._manualCriticalProb)
        {
            // A critical is the normal product times (1 + critical-rate effect) times
            // _manualCriticalDemageRate, truncated to int. Example: manual damage 100, scalers 1,
            // effects and buff 0, upgrade factor 1.2, critical rate 2 gives 240; the normal branch
            // gives 120.
            tempDamage = (int)(BF_DataManager.Instance.playerData._manualDamage 
                         * BF_DataManager.Instance.playerData._manualTapScaler
                         * BF_DataManager.Instance.playerData._ActiveManualTapScaler
                         * (1f + BF_DataManager.Instance.playerData._EffectInfo[(int)Effect.IncCreticalDemageRate].value)
                         * (1f + BF_DataManager.Instance.playerData._EffectInfo[(int)Effect.IncBattleShipDemageRate].value)
                         * (1f + BF_DataManager.Instance.playerData._EffectInfo[(int)Effect.IncAllAttack].value)
                         * (1f + BF_DataManager.Instance.playerData._buffInfo[(int)Buff.damage].BuffValue)
                         * dragenergyUpgradeValue
                         * BF_DataManager.Instance.playerData._manualCriticalDemageRate);
            
            isCritical = true;
        }
        else
        {
            tempDamage = (int)(BF_DataManager.Instance.playerData._manualDamage
                         * BF_DataManager.Instance.playerData._manualTapScaler
                         * BF_DataManager.Instance.playerData._ActiveManualTapScaler
                         * (1f + BF_DataManager.Instance.playerData._EffectInfo[(int)Effect.IncBattleShipDemageRate].value)
                         * (1f + BF_DataManager.Instance.playerData._EffectInfo[(int)Effect.IncAllAttack].value)
                         * (1f + BF_DataManager.Instance.playerData._buffInfo[(int)Buff.damage].BuffValue)
                         * dragenergyUpgradeValue);
        }

        EventManager.OnStarCraftAttak();
        // A scaler of exactly 1 picks the normal pair. Any other value, which ActiveIncAttack
        // sets, picks the enhanced pair typed Dual.
        if (BF_DataManager.Instance.playerData._manualTapScaler == 1)
        {
            // Only the right bullet gets damage, type and critical values here. The position is
            // set before activation so its OnEnable aims from the pivot.
            GameObject bullet01_Right = Singleton<ObjectPool>.Instance.PopFromPool("Bullet_ScNormal_Right");
            bullet01_Right.transform.position = _SC_Pivot_R;
            G2_Bullet01 bullet01_Right_Info = bullet01_Right.GetComponent<G2_Bullet01>();
            bullet01_Right_Info._damage = tempDamage;
            bullet01_Right_Info._type = EVVONEX.BulletType.Normal;
            bullet01_Right_Info._isCirtical = isCritical;
            bullet01_Right.SetActive(true);

            GameObject bullet01_Left = Singleton<ObjectPool>.Instance.PopFromPool("Bullet_ScNormal_Left");
            bullet01_Left.transform.position = _SC_Pivot_L;
            bullet01_Left.SetActive(true);
        }

        else
        {
            GameObject bullet02_Right = Singleton<ObjectPool>.Instance.PopFromPool("Bullet_ScInc_Right");
            bullet02_Right.transform.position = _SC_Pivot_R;
            G2_Bullet01 bullet02_Right_Info = bullet02_Right.GetComponent<G2_Bullet01>();
            bullet02_Right_Info._damage = tempDamage;
            bullet02_Right_Info._type = EVVONEX.BulletType.Dual;
            bullet02_Right_Info._isCirtical = isCritical;
            bullet02_Right.SetActive(true);

            GameObject bullet02_Left = Singleton<ObjectPool>.Instance.PopFromPool("Bullet_ScInc_Left");
            bullet02_Left.transform.position = _SC_Pivot_L;
            bullet02_Left.SetActive(true);
        }
    }

    #region Active Main Ship
    /// <summary>
    /// The drone attack waits 2 seconds, reads the drone pivots, then fires (duration − 2) /
    /// attackspeed volleys, truncated. Duration 10 at 0.5 gives 16 volleys. A call while _isOnDron
    /// is true ends at once.
    /// </summary>
    public IEnumerator ActiveDron(float duration, float attackspeed) {
        if (_isOnDron == false) {

            _isOnDron = true;
            BF_DataManager.Instance.playerData._missionInfo[(int)MissionType.UseDrone].currentValue++;
            Dradetix_NotifyManager.instance.AddTextLine("Icon_Mission02", BF_Table.Instance.GetTblStringCommon(2907).language[BF_App.Instance.LoadLanguage()].str, 5, false);
            Dradetix_Vibration.Vibrate(15);

            int delytime = 2;
            yield return new WaitForSeconds(delytime);

            DronPivotInit();

            // Durations of 2 or less give 0 or fewer volleys, so the loop is skipped and only the
            // end event fires.
            int nTime = (int)((duration - delytime) / attackspeed);
            for (int n = 0; n < nTime; ) {
                _sm.AttackNormalSnd();
                GameObject bullet_Dron_Right = Singleton<ObjectPool>.Instance.PopFromPool("Bullet_Dron01_Right");

                G2_Bullet01 bullet = bullet_Dron_Right.GetComponent<G2_Bullet01>();
                // _autoDamage is used as a percentage of manual damage (50 halves it). Only
                // _ActiveManualTapScaler applies here, not the tap scaler.
                bullet._damage = (int)(BF_DataManager.Instance.playerData._manualDamage
                                     * (BF_DataManager.Instance.playerData._autoDamage * 0.01)
                                     * BF_DataManager.Instance.playerData._ActiveManualTapScaler
                                     * (1f + BF_DataManager.Instance.playerData._EffectInfo[(int)Effect.IncAllAttack].value)
                                     * (1f + BF_DataManager.Instance.playerData._buffInfo[(int)Buff.manual].BuffValue)
                                     * (1f + BF_DataManager.Instance.playerData._EffectInfo[(int)Effect.IncDronDemageRate].value));

                bullet._type = EVVONEX.BulletType.Normal;
                bullet_Dron_Right.transform.position = _Dron_Pivot_R;
                bullet_Dron_Right.SetActive(true);

                GameObject bullet_Dron_Left = Singleton<ObjectPool>.Instance.PopFromPool("Bullet_Dron01_Left");
                bullet_Dron_Left.transform.position = _Dron_Pivot_L;
                bullet_Dron_Left.SetActive(true);

                EventManager.DronHit2();
                n++;
                yield return new WaitForSeconds(attackspeed);
            }
            EventManager.DronAttackEnd();
            _isOnDron = false;
        }
    }

    /// <summary>
    /// Sets the tap multiplier to inc for duration whole seconds, then back to 1. With duration 30
    /// and inc 2, taps use 2 and fire the Dual pair for about 30 seconds.
    /// </summary>
    public IEnumerator ActiveIncAttack(int duration, float inc)
    {
        if (_isOnSkill01 == false) {
            _isOnSkill01 = true;
            BF_DataManager.Instance.playerData._missionInfo[(int)MissionType.UseDualSkill].currentValue++;
            Dradetix_NotifyManager.instance.AddTextLine("Icon_Mission05", BF_Table.Instance.GetTblStringCommon(2908).language[BF_App.Instance.LoadLanguage()].str, 5, false);
            Dradetix_Vibration.Vibrate(15);
            {
                int n = 0;
                BF_DataManager.Instance.playerData._manualTapScaler = inc;
                while (n < duration)
                {
                    n++;
                    yield return new WaitForSeconds(1);
                }
                BF_DataManager.Instance.playerData._manualTapScaler = 1;
                _isOnSkill01 = false;
            }
        }

    }

    /// <summary>
    /// The plasma shot plays its effect, waits delay seconds, then computes damage from where. A
    /// where value matching none of the three item subtypes leaves the damage at 0. It then fires
    /// one AtOnce bullet from the center pivot.
    /// </summary>
    public IEnumerator AttackAtOnece(int delay, int where, int amount) {

        if (_isOnSkill03 == false) {
            _isOnSkill03 = true;
            _sm.AttackAtOnceSnd();
            BF_DataManager.Instance.playerData._missionInfo[(int)MissionType.UsePlasmaSkill].currentValue++;
            Dradetix_NotifyManager.instance.AddTextLine("Icon_Mission07", BF_Table.Instance.GetTblStringCommon(2909).language[BF_App.Instance.LoadLanguage()].str, 5, false);
            Dradetix_Vibration.Vibrate(15);
            int n = 0;
            int tempDamage = 0;

            if (_fireEftCenter == null) {
                _fireEftCenter = GameObject.Find("Effect_AttackAtOnece").GetComponent<ParticleSystem>();
            }

            _fireEftCenter.Play();

            while (n < delay) {
                n++;
                yield return new WaitForSeconds(1);
            }

            if( where == (int)ItemSubType.ProductAtOnceMTapAmount) {
                tempDamage = (int)(BF_DataManager.Instance.playerData._manualDamage
                                   * BF_DataManager.Instance.playerData._manualTapScaler
                                   * amount * (1f + BF_DataManager.Instance.playerData._EffectInfo[(int)Effect.IncAllAttack].value)
                                   * (1f + BF_DataManager.Instance.playerData._EffectInfo[(int)Effect.IncSpecialDemageRate].value));
            }
            if( where == (int)ItemSubType.ProductAtOnceATapAmount) {
                tempDamage = (int)(BF_DataManager.Instance.playerData._autoDamage
                                   * BF_DataManager.Instance.playerData._autoTapScaler
                                   * amount * (1f + BF_DataManager.Instance.playerData._EffectInfo[(int)Effect.IncAllAttack].value)
                                   * (1f + BF_DataManager.Instance.playerData._EffectInfo[(int)Effect.IncSpecialDemageRate].value));
            }
            // The manual part uses _ActiveManualTapScaler with no effect multipliers; only the
            // auto part gets the all-attack and special factors.
            if( where == (int)ItemSubType.ProductAtOnceAllAmount) {
                // Mode 9 adds the two truncated partial damages.
                tempDamage = (int)(BF_DataManager.Instance.playerData._manualDamage
                                   * BF_DataManager.Instance.playerData._ActiveManualTapScaler
                                   * amount)
                           + (int)(BF_DataManager.Instance.playerData._autoDamage
                                   * BF_DataManager.Instance.playerData._autoTapScaler
                                   * amount * (1f + BF_DataManager.Instance.playerData._EffectInfo[(int)Effect.IncAllAttack].value)
                                   * (1f + BF_DataManager.Instance.playerData._EffectInfo[(int)Effect.IncSpecialDemageRate].value));
            }

            GameObject bullet03_Right = Singleton<ObjectPool>.Instance.PopFromPool("Bullet_ScAtOnce");
            bullet03_Right.transform.position = _SC_Pivot_Center;
            G2_Bullet01 bullet = bullet03_Right.GetComponent<G2_Bullet01>();
            bullet._damage = tempDamage;
            bullet._type = EVVONEX.BulletType.AtOnce;
            bullet03_Right.SetActive(true);

            _eft_plasma.GetComponent<Animator>().SetTrigger("Shot");
            // The flag clears as soon as the bullet is fired, so another shot can start right
            // away.
            _isOnSkill03 = false;
        }
    }

    /// <summary>
    /// Starts the paid damage boost only once. _isOnSkill04 is cleared only by
    /// DeActiveIncAllDemage.
    /// </summary>
    public void StartIncAllDeamge(float duration, float scaler) {
        if (_isOnSkill04 == false) {
            _isOnSkill04 = true;
            _dualattack = StartCoroutine(ActiveIncAllDemage(duration, scaler));
            EventManager.SetOnIncAllDeamgeStart();
            Dradetix_NotifyManager.instance.AddTextLine("Icon_Mission07", BF_Table.Instance.GetTblStringCommon(2910).language[BF_App.Instance.LoadLanguage()].str, 5, false);
            Dradetix_Vibration.Vibrate(15);
        }
    }

    public IEnumerator ActiveIncAllDemage(float duration, float scaler) {

        // A scaler of 0.5 gives 1.5. Click and drone damage read this while the boost runs.
        BF_DataManager.Instance.playerData._ActiveManualTapScaler = 1 + scaler;

        // The balance is checked before each period and the cost is charged after the wait. With
        // 130 jewels and a cost of 60: 130 passes and drops to 70, 70 passes and drops to 10, 10
        // fails, so two periods are paid.
        while (BF_DataManager.Instance.playerData._jewel >= BF_DataManager.Instance.playerData._SkillInfo[(int)statSkill.WeponActive1].reqMoney) {
            yield return new WaitForSeconds(duration);
            BF_DataManager.Instance.playerData._jewel -= BF_DataManager.Instance.playerData._SkillInfo[(int)statSkill.WeponActive1].reqMoney;
            EventManager.ChangeJewel(BF_DataManager.Instance.playerData._jewel);
        }

        DeActiveIncAllDemage();
    }

    /// <summary>
    /// The coroutine is stopped, the flag cleared and the end event raised only if the boost was
    /// started. The scaler is reset to 1 either way.
    /// </summary>
    public void DeActiveIncAllDemage() {
        if (_dualattack != null) {
            StopCoroutine(_dualattack);
            _isOnSkill04 = false;
            EventManager.SetOnIncAllDeamgeEnd();
        }
        BF_DataManager.Instance.playerData._ActiveManualTapScaler = 1;
    }

    /// <summary>
    /// The object argument is ignored. The Skill04 toggle is switched off first if it is on, then
    /// the boost is stopped.
    /// </summary>
    public void DeActiveIncAllDemage(GameObject obj) {
        Dradetix_Toggle TB = GameObject.Find("Skill04").GetComponent<Dradetix_Toggle>();

        if (TB._isON == true)
            TB.SetOff();
        DeActiveIncAllDemage();
    }
    #endregion

    /// <summary>
    /// The first click comes before the first wait, and elapsed time grows by attackspeed. Duration
    /// 5 at 0.5 gives 10 clicks.
    /// </summary>
    public IEnumerator ActiveAutoClick(float duration, float attackspeed) {
        if (_isOnSkill05 == false) {
            _isOnSkill05 = true;

            Dradetix_NotifyManager.instance.AddTextLine("Icon_Lab07", BF_Table.Instance.GetTblStringCommon(2911).language[BF_App.Instance.LoadLanguage()].str, 5, false);
            for (float n = 0; n < duration; ) {
                Click();
                yield return new WaitForSeconds(attackspeed);
                n += attackspeed;
            }
            _isOnSkill05 = false;
        }
    }

    /// <summary>
    /// Same loop as ActiveAutoClick but with its own flag, so this one can run alongside the skill
    /// version.
    /// </summary>
    public IEnumerator ActiveAutoClickItem(float duration, float attackspeed) {
        if (_isOnSkill06 == false) {
            _isOnSkill06 = true;
            Dradetix_NotifyManager.instance.AddTextLine("Icon_Lab07", BF_Table.Instance.GetTblStringCommon(2911).language[BF_App.Instance.LoadLanguage()].str, 5, false);
            for (float n = 0; n < duration; ) {
                Click();
                yield return new WaitForSeconds(attackspeed);
                n += attackspeed;
            }
            _isOnSkill06 = false;
        }
    }

    public void StartAutoClick(float duration, float attackSpeed) {
        if (_isOnSkill05 == false) {
            _isOnSkill05 = true;
            _autoAttack = StartCoroutine(ActiveAutoClick2(duration, attackSpeed));
            Dradetix_Vibration.Vibrate(15);
            Dradetix_NotifyManager.instance.AddTextLine("Icon_Lab07", BF_Table.Instance.GetTblStringCommon(2911).language[BF_App.Instance.LoadLanguage()].str, 5, false);
        }
    }

    /// <summary>
    /// Each paid period starts a fresh inner click run lasting duration seconds, waits that long,
    /// then charges jewels. The balance is checked before each period, as in the damage boost.
    /// </summary>
    public IEnumerator ActiveAutoClick2(float duration, float attackSpeed) {
        while (BF_DataManager.Instance.playerData._jewel >= BF_DataManager.Instance.playerData._SkillInfo[(int)statSkill.WeponActive2].reqMoney)
        {
            _autoAttackSub = StartCoroutine(ActiveAutoClickNew(duration, attackSpeed));
            yield return new WaitForSeconds(duration);
            BF_DataManager.Instance.playerData._jewel -= BF_DataManager.Instance.playerData._SkillInfo[(int)statSkill.WeponActive2].reqMoney;
            EventManager.ChangeJewel(BF_DataManager.Instance.playerData._jewel);
        }

        DeActiveAutoClick2();
    }

    /// <summary>
    /// Stops the outer loop and the latest inner run. The flag is cleared only when the outer
    /// handle exists.
    /// </summary>
    public void DeActiveAutoClick2() {
        if (_autoAttack != null) {
            StopCoroutine(_autoAttack);
            StopCoroutine(_autoAttackSub);
            _isOnSkill05 = false;
        }
    }

    /// <summary>
    /// The inner run used by the paid loop. It has no guard flag of its own.
    /// </summary>
    public IEnumerator ActiveAutoClickNew(float duration, float attackspeed) {
        for (float n = 0; n < duration; ) {
            Click();
            yield return new WaitForSeconds(attackspeed);
            n += attackspeed;
        }

    }
}
