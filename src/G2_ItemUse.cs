/*
 * Base for tappable pickups. While enabled, each touch is raycast against the object's collider. A
 * hit that is not over UI calls the subclass's UseItem, plays a click and pushes the object back
 * to the pool named poolItemName. A timer started on each enable collects the item the same way
 * before duration runs out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class G2_ItemUse : MonoBehaviour {

	public string poolItemName;
	//아이템 개수.
	private int itemNum;

	//콜라이더.
	private Collider coll;
	private Animator ani;

	//아이템 먹기.
	public bool isMagnatized = true;

	//듀레이션.
	public float duration = 5.0f;

	void Start ()
	{
		coll = transform.gameObject.GetComponent<BoxCollider>();
		
		ani = GetComponent<Animator>();
	}

	void OnEnable()
	{
		InputTouch.onTouchDown += Check;
		// The delay is restarted on every enable, so a pickup reused from the pool gets a fresh
		// timer.
		StartCoroutine(Delay(duration));
	}
	void OnDisable()
	{
		InputTouch.onTouchDown -= Check;
	}


	void Check(Vector3 pos)
	{
		Ray ray = Camera.main.ScreenPointToRay(pos);
		RaycastHit hit;
		
		// Touches over UI elements are ignored, so taps on buttons don't also collect pickups
		// behind them.
		if(!EventSystem.current.IsPointerOverGameObject())
		{
			if(coll.Raycast(ray, out hit, 100.0f))
			{
				UseItem ();

				Dradetix_SoundManager.instance.ClickSnd();
				removeMe();
			}// END OF if(coll.Raycast(ray, out hit, 100.0f))
		}
	}

	void _check (Vector3 pos) 
	{
		Ray ray = Camera.main.ScreenPointToRay (pos);
		RaycastHit hit;
				if (!EventSystem.current.IsPointerOverGameObject ()) 
				{
						if (coll.Raycast (ray, out hit, 100.0f)) {
			UseItem();

								Dradetix_SoundManager.instance.ClickSnd ();
								removeMe ();
						}	// END OF if(coll.Raycast(ray, out hit, 100.0f))
				}
	}
	public IEnumerator Delay(float duration)
	{
		// The item is taken one second early: with the default duration of 5, automatic collection
		// happens after 4 seconds.
		float temp = duration - 1.0f;
		yield return new WaitForSeconds(temp);
		AutoReceive();
		removeMe();
	}

	void removeMe()
	{
				Singleton<ObjectPool>.Instance.PushToPool ( poolItemName, gameObject);
	}

	void AutoReceive()
	{
		UseItem ();
		Dradetix_SoundManager.instance.ClickSnd ();
	}

	/// <summary>
	/// Does nothing here; each subclass overrides it to apply its own item.
	/// </summary>
	public virtual void UseItem(){}

}// END OF PUBLIC CLASS
