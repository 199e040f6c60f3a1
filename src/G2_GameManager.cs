using UnityEngine;

/// <summary>
/// Sits on "World" beside G2_Charactor: raises the once-a-second check and starts item auto clicks.
/// </summary>
public class G2_GameManager : MonoBehaviour
{
    Timer _secondTimer = new Timer(1.0f);

    void Update()
    {
        _secondTimer.Update(Time.deltaTime);
        if (_secondTimer.IsTimeOut)
        {
            _secondTimer.Reset();
            EventManager.SetCheckEverySecound();
        }
    }

    public void AutoClickItem(float duration, float attackSpeed)
    {
        StartCoroutine(GetComponent<G2_Charactor>().ActiveAutoClickItem(duration, attackSpeed));
    }
}
