/*
 * Shows one mission slot from the player's mission list: icon, name, progress bar, reward item,
 * and a claim button that is enabled once progress reaches the table target. ReFresh runs on
 * enable and on every coin change. Claiming applies the reward item and moves the slot to the
 * table's nextID.
 */
using UnityEngine;
using UnityEngine.UI;
using EVVONEX;
using System.Text;

public class G2_Mission : MonoBehaviour
{
    public Image _Icon;
    public Text _Title;
    public Text _Desc;
    public Image _Progressbar;
    public Text _ProgreeText;
    public GameObject _btn;
    public Image _btnIcon;
    public Text _btnText;
    public int _notify;
    public int _missionID;


    Button btn;

    int curTblID;
    int current;
    int Target;
    int itemID;

	int _lang;

    void Awake()
    {
        btn = _btn.gameObject.GetComponent<Button>();
        btn.onClick.AddListener(getReward);
    }

	void OnEnable()
	{
		EventManager._onChangeCoin += RefreshBtn;
		ReFresh();
	}

    void OnDisable()
    {
        EventManager._onChangeCoin -= RefreshBtn;
    }
    void RefreshBtn(int amount)
    {
        ReFresh();
    }

    /// <summary>
    /// The builder is reused across refreshes and emptied before each use, so no new builder is
    /// allocated per refresh.
    /// </summary>
    StringBuilder _sb = new StringBuilder(string.Empty);
    void ReFresh()
	{
		_lang = BF_Singleton_MonoBehaviour<BF_App>.Instance.LoadLanguage ();
		curTblID = BF_Singleton<BF_DataManager>.Instance.playerData._missionInfo[_missionID].missionID;
        current = BF_Singleton<BF_DataManager>.Instance.playerData._missionInfo[_missionID].currentValue;
        // Progress comes from player data while the target comes from the mission table; for
        // example, 3 of 10 fills the bar to 0.3.
        Target = BF_Singleton<BF_Table>.Instance.GetTblMission(curTblID).targetValue;

        _Icon.sprite = Dradetix_Resource.GetSprite(BF_Singleton<BF_Table>.Instance.GetTblResource(BF_Singleton<BF_Table>.Instance.GetTblMission(curTblID).resource).resource);
		_Title.text = BF_Singleton<BF_Table>.Instance.GetTblStringCommon (BF_Singleton<BF_Table>.Instance.GetTblMission (curTblID).stringID_Name).language [_lang].str;
		 
        _Progressbar.fillAmount = (float)current / (float)Target;
        _sb.Remove(0, _sb.Length);
        _sb.Append(current);
        _sb.Append("/");
        _sb.Append(Target.ToString());
        _ProgreeText.text = _sb.ToString();
        // The reward button shows the reward item's icon and its value1 amount.
        itemID = BF_Singleton<BF_Table>.Instance.GetTblMission(curTblID).rewardItem;
        _btnIcon.sprite = Dradetix_Resource.GetSprite(BF_Singleton<BF_Table>.Instance.GetTblResource(BF_Singleton<BF_Table>.Instance.GetTblItem(itemID).resourceID).resource);
        _btnText.text = BF_Singleton<BF_Table>.Instance.GetTblItem(itemID).value1.ToString();

        // _notify mirrors the claim state: 1 when the reward can be claimed, 0 otherwise.
        if (current >= Target)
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

    void Next()
    {
        // Progress is not reset, so any surplus
        // carries over to the next mission.

        if (BF_Singleton<BF_Table>.Instance.GetTblMission(curTblID).nextID != 0)
        {
            BF_Singleton<BF_DataManager>.Instance.playerData._missionInfo[_missionID].missionID = BF_Singleton<BF_Table>.Instance.GetTblMission(curTblID).nextID;
            ReFresh();
        }
        else
        {
            // With no next mission, the slot stays on its last entry and the button is turned off.
            btn.interactable = false;
        }
    }

    void getReward()
    {
        // The reward is applied before Next, because Next changes curTblID and with it the reward
        // item.
        ItemManager.ItemUse(itemID);
        Next();
    }

}
