/*
 * Runs a two-phase timer from Update. After UseSkill, the duration icon drains over _duration
 * seconds, then the cooldown icon drains over _coolTime seconds, with the time left shown as
 * mm:ss. When the cooldown ends, the text is hidden and the button is enabled again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dradetix_SkillButton : MonoBehaviour {

	public Image _coolTimeIcon;
	public Image _durationIcon;

	public Button _skillIcon;

	public Text _text;
	public float _coolTime = 4f;
	public float _duration = 0f;

	private bool isCoolTime = false;
	private bool isDuration = false;
	private float timer = 0;
	private int minutes;
	private int seconds;
	
	private float leftTime = 0;
	
	// Use this for initialization
	void Start () {
		isDuration = false;
		isCoolTime = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		/// 지속체크
		if (isDuration)
		{
			_durationIcon.fillAmount -= Time.deltaTime / _duration;
			// timer counts down from 0, so _duration + timer is the time left. The +1 before the
			// split rounds up: 2.4 s left shows 00:03, 59.5 s shows 01:00.
			timer -= Time.deltaTime;
			minutes = (int)((_duration + timer + 1)/60);
			seconds = (int)((_duration + timer + 1)%60);
			
			_text.text = string.Format("{0:00}:{1:00}", minutes, seconds);
			// Setting isCoolTime here means the cooldown block below already runs in this frame.
			// timer is reset so the cooldown count starts from _coolTime.
			if (_durationIcon.fillAmount <= 0f)
			{
				timer = 0;
				isDuration = false;
				isCoolTime = true;
				leftTime = _coolTime;
				_coolTimeIcon.fillAmount = 1;
			}
		}
		
		if (isCoolTime)
		{
			_coolTimeIcon.fillAmount -= Time.deltaTime / _coolTime;
			timer -= Time.deltaTime;
			minutes = (int)((_coolTime + timer + 1)/60);
			seconds = (int)((_coolTime + timer + 1)%60);
			_text.text = string.Format("{0:00}:{1:00}", minutes, seconds);
			
			if (_coolTimeIcon.fillAmount <= 0f)
			{
				isCoolTime = false;
				_text.GetComponent<Text>().enabled = false;
				_skillIcon.interactable = true;
			}
		}

	}
	
	public void UseSkill()
	{
		// Ignored while either phase runs, so pressing again cannot restart the timer.
		if (!isDuration && !isCoolTime)
		{
			timer = 0;
			isDuration = true;
			leftTime = _duration;
			_durationIcon.fillAmount = 1;
			
			_text.GetComponent<Text>().enabled = true;
			_skillIcon.interactable = false;
		}

	}
	//temp
	public void UseSkill(int duration, int cooltime)
	{
		// The new values are stored even when UseSkill() refuses to start, so they change the
		// drain rate of a phase already in progress.
		_duration = duration;
		_coolTime = cooltime;
		UseSkill();
	}
}
