/*
 * Fills a lab upgrade preview panel each time it is enabled. It reads the lab's current table row,
 * player gold and required gold, then writes the title, the icon and the current and next effect
 * texts, choosing the text layout by lab type. LevelUpCheck then shows or hides the level-up
 * button, and enables it only when a next level exists and gold covers the cost. A click disables
 * the button, plays the particle object for one second, sends "LevelUp" with the lab ID to
 * _gameObject, and hides the sub popup.
 */
using EVVONEX;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class G2_LabPreView : MonoBehaviour {

    public Text _title;
    public Image _icon;
    public Image _imageArrow;
    public Text _currentText;
    public Text _nextString;
    public Button _btnLevelUp;
    /// <summary>
    /// Indexes playerData._LabInfo, is compared against LabType values, and is the argument sent
    /// with the LevelUp message.
    /// </summary>
    public int _labID;
    /// <summary>
    /// Receives the "LevelUp" message after the particle delay, so it needs a method by that name
    /// that accepts the lab ID.
    /// </summary>
    public GameObject _gameObject;
    public GameObject _paticle;
    /// <summary>
    /// When false, the level-up button is hidden whatever the gold or level.
    /// </summary>
    public bool _showUpgradeBtn = false;

    private int _curTblID;
    /// <summary>
    /// A value of 0 means there is no next level; it drives the "--" texts and keeps the button
    /// disabled.
    /// </summary>
    private int _nextTblID;
    private int _maxLevel;
    private int _lang;
    /// <summary>
    /// Gold and cost are read only in OnEnable, so changes while the panel stays open do not update
    /// the button.
    /// </summary>
    private double _curMoney;
    private double _reqMoney;
    private bool _showGauge = false;

    private void Awake()
    {
        // Registered in Awake rather than OnEnable, so enabling the panel again does not add
        // duplicate listeners.
        _btnLevelUp.onClick.AddListener(LevelUp);
    }
    private void OnEnable()
    {
        BF_Table table = BF_Singleton<BF_Table>.Instance;
        _lang = BF_Singleton_MonoBehaviour<BF_App>.Instance.LoadLanguage();
        // This is the table row of the lab's current level, not the lab type; nextID and the texts
        // all come from that row.
        _curTblID = BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_labID].labID;
        _nextTblID = table.GetTblLab(_curTblID).nextID;
        _maxLevel = table.GetTblLab(_curTblID).maxLevel;
        _curMoney = BF_Singleton<BF_DataManager>.Instance.playerData.gold;
        _reqMoney = BF_Singleton<BF_DataManager>.Instance.playerData._LabInfo[_labID].reqGold;

        _title.text = table.GetTblStringCommon(table.GetTblLab(_curTblID).stringID_Name).language[_lang].str;
        _icon.sprite = Dradetix_Resource.GetSprite(table.GetTblResource(table.GetTblLab(_curTblID).resource).resource);

        // Lab 1 and lab 5 put the player's manual damage values in front of the description
        // instead of table values; lab 1 does not handle a missing next level.
        if( _labID == (int)LabType.IncAttackDemage)
        {
            _currentText.text = BF_Singleton<BF_DataManager>.Instance.playerData._manualDamage.ToString() + table.GetTblStringCommon(table.GetTblLab(_curTblID).stringID_Desc).language[_lang].str;
            _nextString.text = BF_Singleton<BF_DataManager>.Instance.playerData._manualDamageNext.ToString() + table.GetTblStringCommon(table.GetTblLab(_curTblID).stringID_Desc).language[_lang].str;
        }
        else if ( _labID == (int)LabType.IncAllDemage )
        {
            tbl_lab curTbl = table.GetTblLab(_curTblID);
            // Effect per second as itemValue2 / itemValue3, rounded to a whole number; for example
            // 100 / 30 = 3.33 is shown as "3 / Sec".
            float temp = (float)curTbl.itemValue2 / (float)curTbl.itemValue3;
            string tempStr = string.Format("{0:0}", temp);
            _currentText.text = BF_Singleton<BF_DataManager>.Instance.playerData._manualDamage.ToString() + table.GetTblStringCommon(table.GetTblLab(_curTblID).stringID_Desc).language[_lang].str + "\n" +  table.GetTblStringCommon(2897).language[_lang].str + tempStr + " / Sec ";

            if (_nextTblID == 0)
            {
                _nextString.text = "--";
            }
            else
            {
                tbl_lab nextTbl = table.GetTblLab(_nextTblID);
                temp = (float)nextTbl.itemValue2 / (float)nextTbl.itemValue3;
                tempStr = string.Format("{0:0}", temp);
                _nextString.text = BF_Singleton<BF_DataManager>.Instance.playerData._manualDamageNext.ToString() + table.GetTblStringCommon(table.GetTblLab(_curTblID).stringID_Desc).language[_lang].str + "\n" + table.GetTblStringCommon(2897).language[_lang].str + tempStr + " / Sec ";
            }
        }
        else if ( _labID == (int)LabType.IncAutoClick)
        {
            if (_nextTblID == 0)
            {
                _nextString.text = "--";
            }
            tbl_lab curTbl = table.GetTblLab(_curTblID);
            // This is the inverse ratio, seconds per energy; for example itemValue3 = 120 and
            // itemValue2 = 40 give "3 Sec / Energy".
            float temp = (float)curTbl.itemValue3 / (float)curTbl.itemValue2;
            // itemValue4 is divided by 100 and printed with two decimals, so 250 becomes "2.50 %".
            float temp2 = curTbl.itemValue4 / 100f;
            string tempStr = string.Format("{0:0}", temp);
            string tempStr2 = string.Format("{0:0.00}", temp2);
            _currentText.text = table.GetTblStringCommon(3030).language[_lang].str + tempStr2 + " %\n" + table.GetTblStringCommon(2897).language[_lang].str + tempStr + " Sec / Energy ";

            if (_nextTblID == 0)
            {
                _nextString.text = "--";
            }
            else
            {
                tbl_lab nextTbl = table.GetTblLab(_nextTblID);
                temp = (float)nextTbl.itemValue3 / (float)nextTbl.itemValue2;
                temp2 = nextTbl.itemValue4 / 100f;
                tempStr = string.Format("{0:0}", temp);
                tempStr2 = string.Format("{0:0.00}", temp2);
                _nextString.text = table.GetTblStringCommon(3030).language[_lang].str + tempStr2 + " %\n" + table.GetTblStringCommon(2897).language[_lang].str + tempStr + " Sec / Energy ";
            }

        }
        else if (_labID == (int)LabType.GetJewel)
        {
            // GetJewel shows only the description strings, with no numeric value line.
            _currentText.text = table.GetTblStringCommon(table.GetTblLab(_curTblID).stringID_Desc).language[_lang].str;
            if (_nextTblID == 0)
            {
                _nextString.text = "--";
            }
            else
            {
                _nextString.text = table.GetTblStringCommon(table.GetTblLab(_nextTblID).stringID_Desc).language[_lang].str;
            }
        }
        else
        {
            // Default layout: the row's description, then string 2897 followed by the raw
            // itemValue2 of the same row.
            _currentText.text = table.GetTblStringCommon(table.GetTblLab(_curTblID).stringID_Desc).language[_lang].str + "\n" + table.GetTblStringCommon(2897).language[_lang].str + table.GetTblLab(_curTblID).itemValue2.ToString();
            if (_nextTblID == 0)
            {
                _nextString.text = "--";
            }
            else
            {
                _nextString.text = table.GetTblStringCommon(table.GetTblLab(_nextTblID).stringID_Desc).language[_lang].str + "\n" + table.GetTblStringCommon(2897).language[_lang].str + table.GetTblLab(_nextTblID).itemValue2.ToString();
            }
        }

        // Runs last, so the button state uses the gold and next-level values read above.
        LevelUpCheck();

    }

    void LevelUpCheck()
    {
        if( _showUpgradeBtn )
        {
            // At max level (_nextTblID 0) the button stays visible but disabled even when gold is
            // enough.
            if (_nextTblID != 0 && _curMoney >= _reqMoney)
            {
                _btnLevelUp.interactable = true;
            }
            else
            {
                _btnLevelUp.interactable = false;
            }
            _btnLevelUp.transform.gameObject.SetActive(true);
        }
        else
        {
            _btnLevelUp.transform.gameObject.SetActive(false);
        }
    }

    public void LevelUp()
    {
        // Disabled at once, so another click during the one-second wait cannot start a second
        // coroutine.
        _btnLevelUp.interactable = false;
        StartCoroutine(WaitSec(1.0f));
    }

    IEnumerator WaitSec( float sec)
    {
        _paticle.SetActive(true);
        yield return new WaitForSeconds(sec);
        _paticle.SetActive(false);
        // Sent only after the delay and after the particle object is hidden; the popup is hidden
        // after the receiver has handled the level-up.
        _gameObject.SendMessage("LevelUp", _labID);
        Dradetix_Popup.instance.HideSub();
    }
}
