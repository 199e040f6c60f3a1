/*
 * Drives one laboratory upgrade row. It reads the player's lab entry and the lab table to fill in
 * the icon, title, description, price, lock and progress gauge, and it turns button presses into
 * upgrades. ReFresh is the hub: it caches the table ID, max level and gold figures that
 * BtnActiveCheck, UnLockLab and both LevelUp overloads read, so it must run before them. While the
 * row is enabled, events for gold, jewels and drone start/end re-run the refresh paths. An upgrade
 * either raises the level within one table row or moves the lab to that row's nextID, and the
 * jewel lab earns its step by a rewarded video.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using EVVONEX;
using UnityEngine.Advertisements;

public class G2_Laboratory : MonoBehaviour
{

    public Image _Icon;
    public Text _Title;
    public Text _Desc;
    public GameObject _btnObject;
    public Text _btnText;
    public Image _btnIcon;
    public GameObject _LockbtnObj;
    public GameObject _LabPreViewPop;
    public Text _LockbtnText;
    public GameObject _ProgressbarObj;
    public Image _Progressbar;
    public Text _ProgreeText;
    public int _LabID;
    public bool _isPreview;
    public bool _showGauge;
    public ParticleSystem _eftLevelUp;

    Button _btn;
    Button _unLockbtn;
    Button _infoBtn;
    /// <summary>
    /// Table row of the lab's current stage; ReFresh sets it and every table lookup in this class
    /// reads it.
    /// </summary>
    int _curTblID;
    double _curMoney;
    double _reqMoney;
    /// <summary>
    /// Level cap of the current table row; below it the level goes up in place, and at it the lab
    /// moves to nextID or stops.
    /// </summary>
    int _maxLevel;
    int _lang;
    public bool _isOnDron;
    /// <summary>
    /// Index into _SkillInfo that UnLockClick unlocks; -1 or below skips the skill unlock.
    /// </summary>
    public int _skillListNo;
    /// <summary>
    /// Set while ShowAdWhenReady polls, so repeated presses do not start a second wait; OnDisable
    /// clears it.
    /// </summary>
    bool _isAdWaiting;

    void Awake()
    {

        _isPreview = false;
        _isOnDron = true;

        _btn = _btnObject.gameObject.GetComponent<Button>();
        // Listeners are cleared before one is added, so a click runs only the handler chosen here
        // until BtnToggle swaps it.
        _btn.onClick.RemoveAllListeners();

        _infoBtn = _Icon.gameObject.GetComponent<Button>();
        _infoBtn.onClick.AddListener(PreViewInfo);

        // _isPreview was cleared just above, so LevelUp is the listener attached here; BtnToggle
        // can later replace it with PreView.
        if (_isPreview == true)
        {
            _btn.onClick.AddListener(PreView);
        }
        else
        {
            _btn.onClick.AddListener(LevelUp);
        }

        _unLockbtn = _LockbtnObj.gameObject.GetComponent<Button>();
        _unLockbtn.onClick.AddListener(UnLockClick);

    }

    void OnEnable()
    {
        // The language index must be loaded before ReFresh builds localized text. ReFresh must
        // precede UnLockLab because UnLockLab reads the _curTblID that ReFresh sets.
        _lang = BF_Singleton_MonoBehaviour<BF_App>.Instance.LoadLanguage();

        ReFresh();
        UnLockLab();

        EventManager.OnLabTxt += UnLockCheck;
        EventManager.OnDronStart += ActiveDronStatus;
        EventManager.OnDronEnd += DeActiveDronStatus;
        EventManager._onChangeJewel += RefreshUnLockBtn;
        EventManager._onChangeMoney += RefreshBtn;
    }

    void OnDisable()
    {
        // Each subscription made in OnEnable is removed here so a hidden row stops reacting to
        // events, and the ad flag is reset so a later press can start a new wait.
        EventManager.OnLabTxt -= UnLockCheck;
        EventManager.OnDronStart -= ActiveDronStatus;
        EventManager.OnDronEnd -= DeActiveDronStatus;
        EventManager._onChangeJewel -= RefreshUnLockBtn;
        EventManager._onChangeMoney -= RefreshBtn;
        _isAdWaiting = false;
    }

    void ActiveDronStatus()
    {
        // Drone events only re-run the button check; in BtnActiveCheck the drone-time branch
        // overwrites _isOnDron with the World character's flag before using it.
        _isOnDron = true;
        BtnActiveCheck();
    }

    void DeActiveDronStatus()
    {
        _isOnDron = false;
        BtnActiveCheck();
    }


    void RefreshUnLockBtn(int amount)
    {
        UnLockLab();
    }

    void RefreshBtn(double amount)
    {
        ReFresh();
    }

    void RefreshCoinBtn(int amount)
    {
        ReFresh();
    }

    void UnLockCheck()
    {
        UnLockLab();
    }

    void ShowGauge()
    {
        // _showGauge is copied from the table so that ReFresh can decide afterwards whether to
        // call BtnToggle.
        _showGauge = BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).showGauge;

        int initLevel = BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).initLevel;


        if (_showGauge == true)
        {
            // The gauge counts levels above the table's initLevel. Example: level 7, initLevel 2
            // and _maxLevel 12 give curLab 5 and maxLab 10, a half-filled bar and the text "5/
            // 10".
            int curLab = BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_LabID].level - initLevel;
            int maxLab = _maxLevel - initLevel;
            _ProgressbarObj.SetActive(true);
            _Progressbar.fillAmount = (float)curLab / (float)maxLab;
            _ProgreeText.text = curLab.ToString() + "/ " + maxLab.ToString();
        }
        else
        {
            _ProgressbarObj.SetActive(false);
        }
       
    }

    void BtnToggle(int curLevel, int maxLevel)
    {
        // At or above the cap, the same button opens the preview popup with its upgrade button
        // instead of leveling. Listeners are removed first so only one handler runs per click.
        _btn.onClick.RemoveAllListeners();

        if (curLevel >= maxLevel)
        {
            _btn.onClick.AddListener(PreView);
        }
        else
        {
            _btn.onClick.AddListener(LevelUp);
        }
    }

    void BtnActiveCheck()
    {
        // The jewel lab is gated on network and ad readiness, not gold. Offline disables it and a
        // ready ad enables it; online with no ad ready leaves the previous state as it was.
        if (this._LabID == (int)LabType.GetJewel)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                _btn.interactable = false;
            }
            else
            {
                if (UnityAdsHelper.instance.IsReady() == true)
                {
                    _btn.interactable = true;
                }
            }
        }
        else if (this._LabID == (int)LabType.IncDronAttackTime)
        {
            // The drone lab needs enough gold and no active drone. The flag is read from the
            // G2_Charactor on the object named World.
            GameObject mScripts = GameObject.Find("World");
            _isOnDron = mScripts.GetComponent<G2_Charactor>()._isOnDron;


            if (_curMoney >= _reqMoney && _isOnDron == false)
            {
                if (_isPreview == false) _btn.interactable = true;
            }
            else
            {
                if (_isPreview == false) _btn.interactable = false;
            }
        }
        else
        {
            // Preview rows keep their interactable state, and only normal rows follow the gold
            // comparison. For example, 500 gold against a price of 600 disables the button.
            if (_curMoney >= _reqMoney)
            {
                if (_isPreview == false) _btn.interactable = true;
            }
            else
            {
                if (_isPreview == false) _btn.interactable = false;
            }
        }
    }

    public void ReFresh()

    {
        // Gold and price are cached here for BtnActiveCheck and LevelUp; the price is the player's
        // stored reqGold, not a table value.
        _curTblID = BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_LabID].labID;
        _maxLevel = BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).maxLevel;
        _curMoney = BF_Singleton<BF_DataManager>.Instance.playerData.gold;
        _reqMoney = BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_LabID].reqGold;

        _Icon.sprite = Dradetix_Resource.GetSprite(BF_Singleton<BF_Table>.Instance.GetTblResource(BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).resource).resource);

        // The button is checked before the nextID test below, so a final-stage row is forced
        // non-interactable after this check whatever its gold.
        BtnActiveCheck();

        if (this._LabID == (int)LabType.IncAttackDemage)
        {
            // The attack-damage title shows the level, and its description shows the player's
            // current manual damage.
            _Title.text = "Lv " + BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_LabID].level.ToString()
                + " " + BF_Singleton<BF_Table>.Instance.GetTblStringCommon(BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).stringID_Name).language[_lang].str;

            _Desc.text = BF_Singleton<BF_DataManager>.Instance.playerData._manualDamage.ToString()
                        + " " + BF_Singleton<BF_Table>.Instance.GetTblStringCommon(BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).stringID_Desc).language[_lang].str;
        }
        else if (this._LabID == (int)LabType.IncAllDemage)
        {
            _Title.text = BF_Singleton<BF_Table>.Instance.GetTblStringCommon(BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).stringID_Name).language[_lang].str;

            // The rate is itemValue2 / itemValue3, rounded to a whole number by "{0:0}"; for
            // example, 10 / 3 = 3.33 shows as 3.
            float value = (float)BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).itemValue2 / (float)BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).itemValue3;
            string value2 = string.Format("{0:0}", value);

            _Desc.text = BF_Singleton<BF_Table>.Instance.GetTblStringCommon(BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).stringID_Desc).language[_lang].str
                        + "\n" + BF_Singleton<BF_Table>.Instance.GetTblStringCommon(2897).language[_lang].str + value2 + " / Sec ";
        }
        else if (this._LabID == (int)LabType.IncAutoClick)
        {
            _Title.text = BF_Singleton<BF_Table>.Instance.GetTblStringCommon(BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).stringID_Name).language[_lang].str;

            // Auto-click uses the inverse ratio (itemValue3 / itemValue2) and shows itemValue4 /
            // 100 as a percent with two decimals; for example, 150 becomes "1.50 %".
            float value = (float)BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).itemValue3 / (float)BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).itemValue2;
            float energy = (float)BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).itemValue4 / 100f;
            string value2 = string.Format("{0:0}", value);
            string energy2 = string.Format("{0:0.00}", energy);
            _Desc.text = BF_Singleton<BF_Table>.Instance.GetTblStringCommon(3030).language[_lang].str + energy2 + " %"
                        + "\n" + BF_Singleton<BF_Table>.Instance.GetTblStringCommon(2897).language[_lang].str + value2 + " Sec / Energy";
        }
        else
        {
            _Title.text = BF_Singleton<BF_Table>.Instance.GetTblStringCommon(BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).stringID_Name).language[_lang].str;
            // Other labs show the table description followed by the raw itemValue2.
            _Desc.text = BF_Singleton<BF_Table>.Instance.GetTblStringCommon(BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).stringID_Desc).language[_lang].str
                + "\n" + BF_Singleton<BF_Table>.Instance.GetTblStringCommon(2897).language[_lang].str + BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).itemValue2.ToString();
        }

        // A nextID of 0 marks the last stage: the price icon is hidden, the button shows a fixed
        // common string and is disabled. Otherwise the stored price and the jewel unlock cost are
        // shown.
        if (BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).nextID != 0)
        {
            _btnText.text = MyUtils.DoubleToString(BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_LabID].reqGold);
            _LockbtnText.text = BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).unLockLevel.ToString();
        }
        else
        {
            _btnIcon.gameObject.SetActive(false);
            _btnText.text = BF_Singleton<BF_Table>.Instance.GetTblStringCommon(3059).language[_lang].str;
            _btn.interactable = false;
        }

        // ShowGauge must run before the test below because it sets _showGauge; only rows with a
        // gauge get the level-cap button swap.
        ShowGauge();

        if (_showGauge == true)
        {
            BtnToggle(BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_LabID].level, _maxLevel);
        }

    }

    int CalcReqGold(int level)
    {
        int result = 0;
        // The price grows geometrically as costInit × costPower^(level-1), truncated to int.
        // Example: costInit 100, costPower 1.5 and level 3 give 100 × 2.25 = 225; level 1 gives
        // costInit.
        result = (int)(BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).costInit * Mathf.Pow(BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).costPower, (level - 1)));
        return result;
    }

    int CalcManualDamage(int level)
    {
        int result = 0;
        int baseDamage = 0;
        int damagePerLevel = 0;
        float charScaler = BF_Singleton<BF_DataManager>.Instance.playerData._manualTapScaler;
        baseDamage = BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).itemValue1;
        damagePerLevel = BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).itemValue2;

        // Damage doubles every 25 levels on top of linear growth: (base + perLevel × (level-1)) ×
        // 2^(level/25) × tap scaler. Example: base 10, perLevel 2, level 50 and scaler 1 give 108
        // × 4 = 432; level 24 has no doubling.
        int doublings = level / 25;
        double multiplier = Mathf.Pow(2f, doublings);

        // A base or step of zero or below in the table yields 0 damage.
        if (baseDamage > 0 && damagePerLevel > 0)
        {
            result = (int)((baseDamage + damagePerLevel * (level - 1)) * multiplier * charScaler);

        }
        return result;
    }

    int CalcAutoDamage(int level)
    {
        int result = 0;
        int baseDamage = 0;
        int damagePerLevel = 0;
        float charScaler = BF_Singleton<BF_DataManager>.Instance.playerData._manualTapScaler;
        baseDamage = BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).itemValue1;
        damagePerLevel = BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).itemValue2;

        if (baseDamage > 0 && damagePerLevel > 0)
        {
            // Unlike CalcManualDamage, this grows linearly from level rather than level-1, with no
            // doubling, and it also scales by _manualTapScaler.
            result = (int)((baseDamage + damagePerLevel * level) * charScaler);

        }
        return result;
    }

    void UnLockClick()
    {
        // unLockLevel serves as the jewel price. The lock overlay is hidden first, then the new
        // jewel total is broadcast after the deduction.
        _LockbtnObj.active = false;

        //재화소모
        BF_Singleton<BF_DataManager>.Instance.playerData._jewel -= BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).unLockLevel;
        EventManager.ChangeJewel(BF_Singleton<BF_DataManager>.Instance.playerData._jewel);

        // Only rows with a skill index mark that skill unlocked and raise the skill-unlock event.
        if (_skillListNo > -1)
        {
            BF_Singleton<BF_DataManager>.Instance.playerData._SkillInfo[_skillListNo].isUnlock = true;
            EventManager.SetOnUnLockSkill();
        }
    }

    public void UnLockLab()
    {
        int jewel = BF_Singleton<BF_DataManager>.Instance.playerData._jewel;
        int list = BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_LabID].skillID;

        int unLockLevel = BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).unLockLevel;

        // The overlay hides when the stage has no unlock cost or when the lab's linked skill
        // (skillID, -1 for none) is already unlocked; this method never shows it again.
        if (unLockLevel == 0)
        {
            _LockbtnObj.active = false;
        }

        if (list > -1)
        {
            if (BF_Singleton<BF_DataManager>.Instance.playerData._SkillInfo[list].isUnlock == true)
            {
                _LockbtnObj.active = false;
            }
        }

        // The unlock button is enabled when jewels cover the cost; for example, 30 jewels against
        // a cost of 25 enables it.
        if (jewel >= unLockLevel)
        {
            _unLockbtn.interactable = true;
        }
        else
        {
            _unLockbtn.interactable = false;
        }
    }
    public void LevelUp(int labID)
    {
        // This is the external entry point: it sets the lab and its table row, then runs the
        // normal upgrade, while _maxLevel and _reqMoney keep the values from the last ReFresh.
        _LabID = labID;
        _curTblID = BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_LabID].labID;
        LevelUp();
    }

    void PreView()
    {
        // The attack-damage lab has no preview. Other labs pass their ID and owner object to the
        // popup and show it with the upgrade button.
        if (_LabID != (int)LabType.IncAttackDemage)
        {
            _LabPreViewPop.GetComponent<G2_LabPreView>()._labID = _LabID;
            _LabPreViewPop.GetComponent<G2_LabPreView>()._gameObject = this.gameObject;
            _LabPreViewPop.GetComponent<G2_LabPreView>()._showUpgradeBtn = true;
            Dradetix_Popup.instance.ShowSub(_LabPreViewPop);
        }
    }

    void PreViewInfo()
    {
        // This works like PreView but hides the upgrade button, so the icon opens an info-only
        // popup.
        if (_LabID != (int)LabType.IncAttackDemage)
        {
            _LabPreViewPop.GetComponent<G2_LabPreView>()._labID = _LabID;
            _LabPreViewPop.GetComponent<G2_LabPreView>()._gameObject = this.gameObject;
            _LabPreViewPop.GetComponent<G2_LabPreView>()._showUpgradeBtn = false;

            Dradetix_Popup.instance.ShowSub(_LabPreViewPop);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // A finished ad grants the jewel lab's step: a level within the cap, or else a
                // move to nextID if one exists. A skipped or failed ad gives nothing.
                if (BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_LabID].level < _maxLevel)
                {
                    BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_LabID].level += 1;
                }

                else
                {
                    if (BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).nextID != 0)
                    {
                        BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_LabID].labID = BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).nextID;

                    }
                }


                // ItemUse reads itemValue1 from _curTblID, which still points to the row before
                // any move because ReFresh runs only afterwards.
                ItemManager.ItemUse(BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).itemValue1);

                // Each finished ad also adds one to the GetItems mission.
                BF_Singleton<BF_DataManager>.Instance.playerData._missionInfo[(int)MissionType.GetItems].currentValue += 1;

                ReFresh();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }



    IEnumerator ShowAdWhenReady()
    {
        // 광고가 준비될 때까지 대기합니다.
        _isAdWaiting = true;
        // Polls once per frame until an ad is ready; HandleShowResult then receives the outcome of
        // the video.
        while (Advertisement.IsReady() == false)
            yield return null;
        _isAdWaiting = false;

        // 광고 호출 준비.
        ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };

        // 광고를 호출합니다.
        Advertisement.Show("rewardedVideo", options);
    }

    void LevelUp()
    {
        // The lab's mission counter goes up on every press, before any branch, including presses
        // that only start an ad or hit the cap.
        int _missionID = BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_LabID].missionListID;
        if (_missionID > -1)
        {
            BF_Singleton<BF_DataManager>.Instance.playerData._missionInfo[_missionID].currentValue += 1;
        }


        // The attack-damage lab levels within one table row: it pays the cached price, then
        // recomputes the stored price and the current and next manual damage from the new level.
        if (_LabID == (int)LabType.IncAttackDemage)
        {
            if (BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_LabID].level < _maxLevel)
            {
                _eftLevelUp.Play();
                BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_LabID].level += 1;

                BF_Singleton<BF_DataManager>.Instance.playerData.gold -= _reqMoney;
                EventManager.ChangeMoney(BF_Singleton<BF_DataManager>.Instance.playerData.gold);

                BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_LabID].reqGold = CalcReqGold(BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_LabID].level);
                BF_Singleton<BF_DataManager>.Instance.playerData._manualDamage = CalcManualDamage(BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_LabID].level);
                BF_Singleton<BF_DataManager>.Instance.playerData._manualDamageNext = CalcManualDamage(BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_LabID].level + 1);

                EventManager.LabRefesh();
                ReFresh();
            }
            else
            {
                _btn.interactable = false;
            }
        }
        else if (this._LabID == (int)LabType.GetJewel)
        {

            // While a sub popup is open, the jewel step is granted directly without an ad.
            // Otherwise one rewarded ad is requested, unless a wait is already running.
            if (Dradetix_Popup.instance.isSub)
            {
                if (BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_LabID].level < _maxLevel)
                {
                    BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_LabID].level += 1;
                    ReFresh();
                }
                else
                {
                    if (BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).nextID != 0)
                    {
                        BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_LabID].labID = BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).nextID;

                    }

                    ReFresh();
                }
            }
            else if (!_isAdWaiting)
            {
                StartCoroutine(ShowAdWhenReady());
            }


        }

        else
        {
            // Other labs advance along the table chain. Gold is spent, the next row's price
            // becomes the stored reqGold, and labID moves to nextID. Each listed lab type then
            // copies a next-row value into its skill's reqMoney, and the drone lab also sets
            // _autoDamage.
            if (BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).nextID != 0)
            {
                _eftLevelUp.Play();
                //재화소모
                BF_Singleton<BF_DataManager>.Instance.playerData.gold -= _reqMoney;
                EventManager.ChangeMoney(BF_Singleton<BF_DataManager>.Instance.playerData.gold);

                //DB업데이트 하고
                BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_LabID].reqGold = BF_Singleton<BF_Table>.Instance.GetTblLab(BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).nextID).price;
                BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_LabID].labID = BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).nextID;


                if (_LabID == (int)LabType.IncBattleShipDemage)
                {
                    BF_Singleton<BF_DataManager>.Instance.playerData._SkillInfo[0].reqMoney = BF_Singleton<BF_Table>.Instance.GetTblLab(BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).nextID).itemValue2;
                    EventManager.SetSkillChange();
                }
                else if (_LabID == (int)LabType.IncDronAttackTime)
                {
                    BF_Singleton<BF_DataManager>.Instance.playerData._autoDamage = BF_Singleton<BF_Table>.Instance.GetTblLab(BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).nextID).itemValue1;
                    BF_Singleton<BF_DataManager>.Instance.playerData._SkillInfo[1].reqMoney = BF_Singleton<BF_Table>.Instance.GetTblLab(BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).nextID).itemValue2;

                    int curDronResource = BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).itemValue3;
                    int nextDronResource = BF_Singleton<BF_Table>.Instance.GetTblLab(BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).nextID).itemValue3;


                    // A change in itemValue3 between rows swaps the drone: the drone-change event
                    // fires and a notify box shows the new drone resource with a fixed string.
                    if (curDronResource != nextDronResource)
                    {

                        EventManager.SetDronChange();
                        //장비마스터
                        Dradetix_NotifyBoxManager.instance.AddTextBox(BF_Singleton<BF_Table>.Instance.GetTblResource(nextDronResource).resource, BF_Singleton<BF_Table>.Instance.GetTblStringCommon(2899).language[BF_Singleton_MonoBehaviour<BF_App>.Instance.LoadLanguage()].str, 2, false);
                    }

                    EventManager.SetSkillChange();
                }
                else if (_LabID == (int)LabType.IncSpecialAttackAmount)
                {
                    BF_Singleton<BF_DataManager>.Instance.playerData._SkillInfo[2].reqMoney = BF_Singleton<BF_Table>.Instance.GetTblLab(BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).nextID).itemValue2;
                    EventManager.SetSkillChange();
                }
                else if (_LabID == (int)LabType.IncAllDemage)
                {
                    BF_Singleton<BF_DataManager>.Instance.playerData._SkillInfo[(int)statSkill.WeponActive1].reqMoney = BF_Singleton<BF_Table>.Instance.GetTblLab(BF_Singleton<BF_Table>.Instance.GetTblLab(_curTblID).nextID).itemValue2;
                }

                ReFresh();
            }
            else
            {
                // At the end of the chain the lock label reads "Max" and the button is disabled.
                _LockbtnText.text = "Max";
                _btn.interactable = false;
            }
        }


    }

}
