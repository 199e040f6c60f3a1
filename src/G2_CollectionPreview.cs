/*
 * Fills the panel every time it is enabled, so reopening it shows the slot's collection as the
 * save data holds it then.
 */
using EVVONEX;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Preview panel for one collection slot: title, description and icon of its current row.
/// </summary>
public class G2_CollectionPreview : MonoBehaviour
{
    public Text _title;
    public Text _desc;
    public Image _icon;
    public int _collectionID;
    public GameObject _gameObject;

    void OnEnable()
    {
        int lang = BF_App.Instance.LoadLanguage();
        // _collectionID is an index into the saved slot array, not a table key; that slot's
        // collectionID picks the table row.
        tbl_collection row = BF_Table.Instance.GetTblCollection(BF_DataManager.Instance.playerData._CollectionInfo[_collectionID].collectionID);

        _title.text = BF_Table.Instance.GetTblStringCommon(row.stringID_Name).language[lang].str;
        _desc.text = BF_Table.Instance.GetTblStringCommon(row.stringID_Desc).language[lang].str;
        _icon.sprite = Dradetix_Resource.GetSprite(BF_Table.Instance.GetTblResource(row.resource).resource);
    }
}
