/*
 * Drives one mission row in the UI. It reads the player's progress for mission slot _missionID,
 * then shows that formula row's icon, name, progress and reward item. The claim button is enabled
 * once the current value reaches the target. Claiming uses the reward item and then raises the
 * target, either by the row's repeatValue or, once current reaches the row's maxValue, by
 * switching to the row's nextID. ReFresh runs on enable and after each target change, so the
 * button and _notify follow the stored progress.
 */
using EVVONEX;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class G2_MissionFormula : MonoBehaviour
{

    public Image _Icon;
    public Text _Title;
    public Text _Desc;
    public Image _Progressbar;
    public Text _ProgreeText;

    public GameObject _btn;

    public Image _btnIcon;
    public Text _btnText;
    /// <summary>
    /// Set by ReFresh to 1 when the reward can be claimed and 0 otherwise.
    /// </summary>
    public int _notify;

    public int _missionID;

    Button btn;
    StringBuilder _sb = new StringBuilder(string.Empty);
    int _curTblID;
    int _current;
    int _target;
    int _itemID;
    int _lang;
    int _max;

    void Awake()
    {
        btn = _btn.gameObject.GetComponent<Button>();
        btn.onClick.AddListener(getReward);
        
    }
    void OnEnable()
    {
        ReFresh();
    }
    /// <summary>
    /// While playerData is null nothing is updated, so the row keeps whatever it showed before.
    /// </summary>
    void ReFresh()
    {
        _lang = BF_App.Instance.LoadLanguage();

        if (BF_DataManager.Instance.playerData != null)
        {
            _curTblID = BF_DataManager.Instance.playerData._missionInfo[_missionID].missionID;
            _current = BF_DataManager.Instance.playerData._missionInfo[_missionID].currentValue;
            _target = BF_DataManager.Instance.playerData._missionInfo[_missionID].targetValue;
            _max = BF_Table.Instance.GetTblMissionFormula(_curTblID).maxValue;

            _Icon.sprite = Dradetix_Resource.GetSprite(BF_Table.Instance.GetTblResource(BF_Table.Instance.GetTblMissionFormula(_curTblID).resource).resource);
            _Title.text = BF_Table.Instance.GetTblStringCommon(BF_Table.Instance.GetTblMissionFormula(_curTblID).stringID_Name).language[_lang].str;

            // Example: current 7 and target 10 give a 0.7 fill and the text 7/10.
            _Progressbar.fillAmount = (float)_current / (float)_target;
            _sb.Remove(0, _sb.Length);
            _sb.Append(_current);
            _sb.Append("/");
            _sb.Append(_target.ToString());
            _ProgreeText.text = _sb.ToString();

            _itemID = BF_Table.Instance.GetTblMissionFormula(_curTblID).rewardItem;
            _btnIcon.sprite = Dradetix_Resource.GetSprite(BF_Table.Instance.GetTblResource(BF_Table.Instance.GetTblItem(_itemID).resourceID).resource);
            _btnText.text = BF_Table.Instance.GetTblItem(_itemID).value1.ToString();

            if (_current >= _target)
            {
                btn.interactable = true;
                _notify = 1;
            }
            else
            {
                btn.interactable = false;
                _notify = 0;
            }
        }
    }

    /// <summary>
    /// Works from _current as cached by the last ReFresh. Example with repeatValue 10 and maxValue
    /// 100: current 12 and target 10 raise the target to 20, so the button stays off until current
    /// reaches 20. At current 100 or more, the target grows by the next row's repeatValue and the
    /// mission moves to that row. With nextID 0 the button is only disabled.
    /// </summary>
    void Next()
    {
        if (_current >= _max)
        {

            if (BF_Table.Instance.GetTblMissionFormula(_curTblID).nextID != 0)
            {
                BF_DataManager.Instance.playerData._missionInfo[_missionID].targetValue += BF_Table.Instance.GetTblMissionFormula(BF_Table.Instance.GetTblMissionFormula(_curTblID).nextID).repeatValue;
                BF_DataManager.Instance.playerData._missionInfo[_missionID].missionID = BF_Table.Instance.GetTblMissionFormula(_curTblID).nextID;
                ReFresh();
            }
            else
            {
                btn.interactable = false;
            }

        }
        else
        {
            BF_DataManager.Instance.playerData._missionInfo[_missionID].targetValue += BF_Table.Instance.GetTblMissionFormula(_curTblID).repeatValue;
            ReFresh();
        }
    }

    /// <summary>
    /// The reward is granted before the target moves on.
    /// </summary>
    void getReward()
    {
        ItemManager.ItemUse(_itemID);
        this.Next();
    }
}
