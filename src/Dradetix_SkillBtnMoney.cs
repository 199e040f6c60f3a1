/*
 * Drives a skill button that costs jewels. While the shared jewel count covers the skill's price,
 * the button is enabled. Using it deducts the price and runs a countdown on the duration icon. The
 * jewel and skill change events keep the button state and price text current while the object is
 * enabled. The countdown coroutine shows mm:ss in the same text and puts the price back when it
 * ends. _SkillID indexes the player's skill slots, so it must be 0 to 4.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Dradetix_SkillBtnMoney : MonoBehaviour {

	public Image _durationIcon;
	
	public Button _skilIBtn;
	public GameObject _skillOnImage;
	public GameObject _lockImage;
	public GameObject _MoneyIcon;

	public Text _text;
	
	public int _SkillID;
	public float _duration;
	private float timer = 0;
	private int minutes;
	private int seconds;
	
	/// <summary>
	/// Set by Refresh and read when the countdown ends, to decide whether the on image is hidden.
	/// </summary>
	private bool _isJewelEmpty = false;

	// Use this for initialization
	void Start()
	{
		Refresh(BF_Singleton<EVVONEX.BF_DataManager>.Instance.playerData._jewel);
		RefreshTxT();
		if(BF_Singleton<EVVONEX.BF_DataManager>.Instance.playerData._SkillInfo[_SkillID].isUnlock)
		{
			_lockImage.SetActive(false);
		}
	}
	void OnEnable()
	{
		EventManager._onChangeJewel += Refresh;
		EventManager.OnSkillChange += RefreshTxT;
		// A countdown cut off while hidden goes on from where it stopped.
		if(timer > 0)
		{
			StartCoroutine(Duration());
		}
	}
	void OnDisable()
	{
		// Unsubscribing here stops the static events from calling this button while it is
		// disabled.
		EventManager._onChangeJewel -= Refresh;
		EventManager.OnSkillChange -= RefreshTxT;
	}

	void Refresh(int jewel)
	{
		
		if(jewel >= BF_Singleton<EVVONEX.BF_DataManager>.Instance.playerData._SkillInfo[_SkillID].reqMoney)
		{
			_skilIBtn.interactable = true;
			_skillOnImage.SetActive(true);
			_isJewelEmpty = false;
			
		}else
		{
			_skilIBtn.interactable = false;
			_isJewelEmpty = true;
			// skill handler 등등
			if(_duration <= 0)
			{
				_skillOnImage.SetActive(false);
			}else
			{
				
			}
			
		}
	}
	
	void RefreshTxT()
	{
		_text.text = BF_Singleton<EVVONEX.BF_DataManager>.Instance.playerData._SkillInfo[_SkillID].reqMoney.ToString();
	}
	
	IEnumerator Duration()
	{
		float gap = 0.25f;
		// For a 10 s duration, nTime is 40 steps of 0.25 s, and each step takes 0.025 off the
		// fill. Resuming with timer at 2.5 starts at n = 10 with the fill at 0.75.
		int nTime = (int)(_duration / gap);
		int n = (int)(timer / gap);
		
		float amount = gap / _duration;
		_skilIBtn.interactable = false;
		_skillOnImage.SetActive(true);
		_MoneyIcon.SetActive(false);
		_durationIcon.fillAmount = 1 - n * amount;
		
		while(nTime > n )
		{
			_durationIcon.fillAmount -= amount;
			// Time left is taken before timer advances, so a 10 s run shows 00:10 first and 00:00
			// on its last step.
			minutes = (int)((_duration - timer)/60);
			seconds = (int)((_duration - timer)%60);
			_text.text = string.Format("{0:00}:{1:00}",minutes,seconds); 
			n++;
			// timer is nonzero before the first yield, so UseSkill's timer == 0 check refuses a
			// second use while this runs.
			timer += gap;
			yield return new WaitForSeconds(gap);
		}
		
		// Cleared so that OnEnable does not resume the countdown and UseSkill accepts the next
		// use.
		timer = 0;
		if(_isJewelEmpty)
		{
			_skillOnImage.SetActive(false);
		}
		
		Refresh(BF_Singleton<EVVONEX.BF_DataManager>.Instance.playerData._jewel);
		RefreshMoney();
	}
	void RefreshMoney()
	{
		_MoneyIcon.SetActive(true);
		RefreshTxT();
	}
	public void UseSkill(int duration, int cooltime)
	{
		// A duration under 0.25 s gives nTime 0, so no step runs and timer stays 0.
		if(BF_Singleton<EVVONEX.BF_DataManager>.Instance.playerData._jewel >= BF_Singleton<EVVONEX.BF_DataManager>.Instance.playerData._SkillInfo[_SkillID].reqMoney && timer == 0)
		{
			timer = 0;
			_duration = duration;
			BF_Singleton<EVVONEX.BF_DataManager>.Instance.playerData._jewel -= BF_Singleton<EVVONEX.BF_DataManager>.Instance.playerData._SkillInfo[_SkillID].reqMoney;
			StartCoroutine(Duration());
			EventManager.ChangeJewel(BF_Singleton<EVVONEX.BF_DataManager>.Instance.playerData._jewel);
		}else
		{
			return;
			
		}
		
	}
}
