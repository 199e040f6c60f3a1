using UnityEngine;

public class Timer
{
    float _elapedTime;
    float _limiTime;
    
    public Timer(float limitTime) 
    {    
        _elapedTime = 0.0f;
        _limiTime = limitTime;
    }

    //여러 타입으로 타이머 기능 사용
    public void Update(float deltaTime)
    {
        // Elapsed time is capped at the limit: with a limit of 2, three 1-second updates leave 2,
        // not 3.
        _elapedTime = Mathf.Min(_elapedTime + deltaTime, _limiTime);
    }

    public bool IsTimeOut
    {
        get { return _elapedTime >= _limiTime; }
    }

    public void Reset()
    {
        _elapedTime = 0.0f;
    }
}
