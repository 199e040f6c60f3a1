using UnityEngine;
using EVVONEX;

/// <summary>
/// Tab badge for the exploration screen: counts finished explorations and collections that reached
/// their target, and applies offline time to running timers once after play data loads.
/// </summary>
public class G2_ExplorationNotify : MonoBehaviour {

	public GameObject Notify;

	public int _numExploration;
	public int _numCollect;

	int _curTblID;
	int _current;
	int _Target;

	double _curTime;

	bool _islock;

	void OnEnable()
	{
		EventManager.OnCheckEverySecound += Check;
		EventManager.OnPlaydataLoaded 	 += SpendTimeCheck;
	}
	void OnDisable()
	{
		EventManager.OnCheckEverySecound -= Check;
		EventManager.OnPlaydataLoaded -= SpendTimeCheck;
	}
	void SpendTimeCheck()
	{
		System.DateTime now = UnbiasedTime.Instance.Now ();

		// Time since the last quit, taken from the unbiased clock; a clock set backwards gives a
		// negative span, which is treated as zero below.
		System.TimeSpan spend = now - BF_App.Instance._quitTime;

		double sec = spend.TotalSeconds;

		if (sec > 0) 
		{
			SpendTimeProc (sec);
		} 
		else 
		{
			SpendTimeProc (0.0);
		}

		// Unsubscribes itself so offline time is applied only once per enable, even if play data
		// is loaded again.
		EventManager.OnPlaydataLoaded -= SpendTimeCheck;
	}
	/// <summary>
	/// Subtracts elapsed seconds from the 7 exploration timers and 2 buff timers, clamping at zero.
	/// Example: time 30, spend 45 gives 0; time 30, spend 10 gives 20.
	/// </summary>
	void SpendTimeProc(double spendTimeSec)
	{
		for (int i = 0; i < 7; i++) 
		{
			// 진행 시간 / 대기 시간 차감 (해당 탭 업데이트시 마다 카운트 가능 있음)
			if (BF_DataManager.Instance.playerData._ExplorationInfo[i].time > 0) 
			{
				// 혹시 모를 음수로 인한 Exception Bug 방지
				if (spendTimeSec > BF_DataManager.Instance.playerData._ExplorationInfo[i].time) 
				{
					BF_DataManager.Instance.playerData._ExplorationInfo[i].time = 0.0;
				} 
				else 
				{
					BF_DataManager.Instance.playerData._ExplorationInfo[i].time -= spendTimeSec;
				}
			}
		}

		for (int i = 0; i < 2; i++) 
		{
			// 진행 시간 / 대기 시간 차감 (해당 탭 업데이트시 마다 카운트 가능 있음)
			if (BF_DataManager.Instance.playerData._buffInfo[i].time > 0) 
			{
				// 혹시 모를 음수로 인한 Exception Bug 방지
				if (spendTimeSec > BF_DataManager.Instance.playerData._buffInfo[i].time) 
				{
					BF_DataManager.Instance.playerData._buffInfo[i].time = 0.0;
				} 
				else 
				{
					BF_DataManager.Instance.playerData._buffInfo[i].time -= spendTimeSec;
				}
			}
		}
	}
	void SpendTimeProc_old(double spendTimeSec)
	{
		for (int i = 0; i < 7; i++) 
		{
			// 진행 시간 / 대기 시간 차감 (해당 탭 업데이트시 마다 카운트 가능 있음)
			if (BF_DataManager.Instance.playerData._ExplorationInfo[i].time > 0) 
			{
				// 혹시 모를 음수로 인한 Exception Bug 방지
				if (spendTimeSec > BF_DataManager.Instance.playerData._ExplorationInfo[i].time) 
				{
					BF_DataManager.Instance.playerData._ExplorationInfo[i].time = 0.0;
				} 
				else 
				{
					BF_DataManager.Instance.playerData._ExplorationInfo[i].time -= spendTimeSec;
				}
			}
		}
	}
	/// <summary>
	/// Recounts the badge totals from scratch each run; an exploration slot counts only when its
	/// timer is exactly zero.
	/// </summary>
	void Check()
	{
		_numExploration = 0;
		_numCollect = 0;

		for (int i = 0; i < 7; i++) 
		{
			_curTime = BF_DataManager.Instance.playerData._ExplorationInfo [i].time;

			if (_curTime == 0)
			{
				_numExploration++;
			}
		}

		for (int i = 0; i < 14; i++) 
		{
			_curTblID = BF_DataManager.Instance.playerData._CollectionInfo[i].collectionID;
			_current = BF_DataManager.Instance.playerData._CollectionInfo [i].currentValue;
			_Target = BF_Table.Instance.GetTblCollection (_curTblID).targetValue;

			// A collection counts as ready once its current value reaches the table target, so
			// overshooting still counts.
			if (_current >= _Target) {
				_numCollect++;
			}
		}


		NotifyEnable ();
	}

	void NotifyEnable()
	{
		if(_numExploration > 0 || _numCollect > 0)
		{
			Notify.SetActive(true);
		}

		if(_numExploration == 0 && _numCollect == 0)
		{
			Notify.SetActive(false);
		}
	}
}
