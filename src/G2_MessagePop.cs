/*
 * On enable, shows the icon container only when an icon Image is assigned; the other fields are
 * text and button references for the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using EVVONEX;

public class G2_MessagePop : MonoBehaviour
{

    public Image _icon;
    public GameObject _iconAmountObj;
    public GameObject _iconObject;
    public Text _iconAmountText;
    public Text _msgText;
    public Text _btn01Text;
    public Text _btn02Text;
    public Text _btn03Text;
    public GameObject _btn02;
    public GameObject _btn03;



    void OnEnable()
    {
        if (_icon == null)
        {
            _iconObject.SetActive(false);
        }
        else _iconObject.SetActive(true);
    }


}
