/*
 * Shows exploration results as rows that appear one after another. Each Add starts a coroutine
 * that waits a growing delay, then takes a row from the pool, parents it under the static instance
 * and fills it. Close raises the event on which the enabled rows return themselves to the pool.
 */
using UnityEngine;
using System.Collections;

public class G2_ExplorationResultManager : MonoBehaviour {

	public Transform 	_content;
	public static G2_ExplorationResultManager instance;

	public GameObject   _rttexture;
	private float _wait = 0;

	void Awake()
	{
		instance = this;
	}
	void OnEnable()
	{
		_rttexture.SetActive (true);
		// Each enable restarts the schedule, so three Add calls show their rows at 0.25, 0.5 and
		// 0.75 seconds.
		_wait = 0.25f;
	}
	void OnDisable()
	{
		_rttexture.SetActive (false);
	}

	public void useitem(int itemID)
	{
		ItemManager.ItemUse (itemID);
	}

	public void Close()
	{
		EventManager.SetOnExpResultColse ();
	}

	public void Add (string icon, string msg, int amount)
	{
		StartCoroutine (ShowRowAfter (icon, msg, amount, _wait));
		_wait += 0.25f;
	}

	IEnumerator ShowRowAfter (string icon, string msg, int amount , float sec)
	{
		yield return new WaitForSeconds (sec);

		GameObject notifyObject = Singleton<ObjectPool>.Instance.PopFromPool ("ExplorationResult");

		notifyObject.transform.SetParent (instance.transform);
		notifyObject.transform.gameObject.SetActive (true);
		notifyObject.transform.localScale = Vector3.one;
		notifyObject.transform.position   = transform.position;

		var notify = notifyObject.GetComponent<G2_ExplorationResult> ();

		notify.Set (icon, msg, amount);
	}
}
