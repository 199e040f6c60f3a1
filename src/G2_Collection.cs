/*
 * Drives one collection card. When enabled with tables loaded, ReFresh reads the player's progress
 * for _collectionID and the target of the current table row. It fills the icon, title,
 * description, fill bar and a "current/target" label, sets the button for the reached or unreached
 * state, and sets _notify to 1 or 0. The button advances the entry to the row's nextID and
 * refreshes. The icon opens the preview popup with this entry's ID.
 */
using System.Text;
using EVVONEX;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class G2_Collection : MonoBehaviour {
    public Image _Icon;
    public Text _Title;
    public Text _Desc;
    public Image _Progressbar;
    public Text _ProgreeText;
    public Text _btnText;

    public GameObject _btn;
    public GameObject _collectionPreViewPop;
    public int _collectionID;

    private Button btn;
    private Button _infoBtn;

    public bool _isPreview;

    public ParticleSystem _eftLevelUp;

    private int curTblID;
    private int curMoney;
    private int reqMoney;
    private int maxLevel;
    private int _lang;
    private int current;
    private int Target;

    public int _notify;


    StringBuilder _sb = new StringBuilder(string.Empty);

    void Awake() {
        // _isPreview is forced false just before the check, so Awake always wires the button to
        // LevelUp. _isPreview set later only changes how ReFresh styles the button.
        _isPreview = false;
        _infoBtn = this._Icon.gameObject.GetComponent<Button>();
        _infoBtn.onClick.AddListener(PreView);

        btn = _btn.gameObject.GetComponent<Button>();

        if (_isPreview == true) {
            btn.onClick.AddListener(PreView);
        }
        else {
        btn.onClick.AddListener(LevelUp);
        }
    }

    void OnEnable() {
        _lang = BF_Singleton_MonoBehaviour<EVVONEX.BF_App>.Instance.LoadLanguage();
        if (BF_Singleton<BF_Table>.Instance.IsTableComplete() == true) {
            ReFresh();
        }
    }

    void ReFresh() {
        
        // The language is read again on each refresh, so a change shows the next time the card is
        // enabled or leveled.
        _lang = BF_Singleton_MonoBehaviour<EVVONEX.BF_App>.Instance.LoadLanguage();

        // _collectionID indexes the player's progress. The stored collectionID is the table row,
        // which LevelUp advances.
        curTblID = BF_DataManager.Instance.playerData._CollectionInfo[_collectionID].collectionID;
        current = BF_DataManager.Instance.playerData._CollectionInfo[_collectionID].currentValue;
        Target = BF_Table.Instance.GetTblCollection(curTblID).targetValue;

        _Icon.sprite = Dradetix_Resource.GetSprite(BF_Table.Instance.GetTblResource(BF_Table.Instance.GetTblCollection(curTblID).resource).resource);

        _Title.text = BF_Table.Instance.GetTblStringCommon(BF_Table.Instance.GetTblCollection(curTblID).stringID_Name).language[_lang].str;
        _Desc.text = BF_Table.Instance.GetTblStringCommon(BF_Table.Instance.GetTblCollection(curTblID).stringID_Desc).language[_lang].str;

        // The float cast keeps the fraction: 3 of 10 gives 0.3.
        _Progressbar.fillAmount = ((float)current / Target);

        // The builder is reused and cleared before each label, which reads for example "3/10".
        _sb.Remove(0, _sb.Length);
        _sb.Append(current);
        _sb.Append("/");
        _sb.Append(Target.ToString());
        _ProgreeText.text = _sb.ToString();

        // In preview the button is recolored instead of toggled: blue when the target is reached,
        // grey otherwise.
        if (current >= Target) {
            if (_isPreview == false) {
            btn.interactable = true;
        }
        else {
            //레벨 만렙 표시
            btn.GetComponent<Image>().color = new Color32(30, 159, 230, 255);
        }
            _notify = 1;
        }
        else { 
            if(_isPreview == false) {
                btn.interactable = false;
            }
            else {
                btn.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
            }
            _notify = 0;
        }
    }

    private void PreView() {
        _collectionPreViewPop.GetComponent<G2_CollectionPreview>()._collectionID = this._collectionID;
        _collectionPreViewPop.GetComponent<G2_CollectionPreview>()._gameObject = this.gameObject;
        Dradetix_Popup.instance.ShowSub(_collectionPreViewPop);
    }

    private void LevelUp() {
        // A nextID of 0 marks the last row, and the button is disabled instead. currentValue is
        // not reset, so the new row's target decides the button state after ReFresh.
        if (BF_Table.Instance.GetTblCollection(curTblID).nextID != 0) {
            _eftLevelUp.Play();
            BF_DataManager.Instance.playerData._CollectionInfo[_collectionID].collectionID = BF_Table.Instance.GetTblCollection(curTblID).nextID;
            ReFresh();
            EventManager.SetEffectChange();
        }
        else {
            btn.interactable = false;
        }
    }
}
