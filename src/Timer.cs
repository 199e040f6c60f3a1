/*
 * Counts elapsed time up to a limit and caps it there. IsTimeOut stays true once the limit is
 * reached.
 */
using UnityEngine;

public class Timer
{
    float _elapsedTime;
    float _limitTime;
    
    public Timer(float limitTime) 
    {    
        _elapsedTime = 0.0f;
        _limitTime = limitTime;
    }

    //여러 타입으로 타이머 기능 사용
    public void Update(float deltaTime)
    {
        // E.g. with a limit of 2, steps of 1.5 and 1.0 hold 2.
        _elapsedTime = Mathf.Min(_elapsedTime + deltaTime, _limitTime);
    }

    public bool IsTimeOut
    {
        get { return _elapsedTime >= _limitTime; }
    }

    public void Reset()
    {
        _elapsedTime = 0.0f;
    }
}
