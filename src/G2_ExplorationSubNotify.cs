/*
 * Once a second, shows or hides two badges from the counts G2_ExplorationNotify keeps: the
 * exploration badge when any slot count is above zero, and the collection badge when any
 * collection count is.
 */
using UnityEngine;

public class G2_ExplorationSubNotify : MonoBehaviour {

	public G2_ExplorationNotify  _tabNotify;

	public GameObject _collectionSubNotify;
	public GameObject _exporationSubNotify;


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
		if (_tabNotify._numExploration > 0)
		{
			_exporationSubNotify.SetActive (true);
		} 
		else {
			_exporationSubNotify.SetActive (false);
		}

		if (_tabNotify._numCollect > 0)
		{
			_collectionSubNotify.SetActive (true);
		} 
		else 
		{
			_collectionSubNotify.SetActive (false);
		}
	}
}
