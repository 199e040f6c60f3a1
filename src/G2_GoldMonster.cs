/*
 * Once a second, fills the gauge with the saved click count divided by _clickTarget, and enables
 * the call button and effect when the fill is exactly 1. Pressing the button resets the count,
 * gauge, button and effect.
 */
using UnityEngine;
using UnityEngine.UI;
using EVVONEX;

public class G2_GoldMonster : MonoBehaviour {


	public float _clickTarget = 0;
	public Image  _gauge;
	public Button  _callBtn;

	public GameObject _eft;

	// Use this for initialization
	void Awake () {
		_callBtn.onClick.AddListener (Show);
	}

	void OnEnable()

	{
		EventManager.OnCheckEverySecound += Check;
	}
	void OnDisable()
	{
		EventManager.OnCheckEverySecound -= Check;
	}

	void Check()
	{
		_gauge.fillAmount = BF_DataManager.Instance.playerData._clickAmountForGoldMonster / _clickTarget;
		if (_gauge.fillAmount == 1)
		{
			_callBtn.enabled =true;
			_eft.SetActive (true);
		}

	}
	
	
	void Show()
	{
		_gauge.fillAmount = 0;
		BF_DataManager.Instance.playerData._clickAmountForGoldMonster = 0;
		_callBtn.enabled = false;
		_eft.SetActive (false);
	}
}
