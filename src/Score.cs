/*
 * Adds up a score that never goes above 999999. Clear resets it to zero.
 */
using UnityEngine;
using EVVONEX;

public class Score
{
    int _score;
    int _min;
    int _max = 1000;
    int _scoreMax = 999999;

    public void Add(int score)
    {
        Assert(score);

        _score += score;

        Clamp();
    }

    public void Clear()
    {
        _score = 0;
    }

    void Clamp()
    {
        // E.g. 999990 plus 20 gives 999999.
        _score = Mathf.Min(_score, _scoreMax);
    }

    private bool Assert(int score)
    {
        if (_min <= score && score <= _max)
            return true;

        return false;
    }
	
}
