// Stand-in for the UnbiasedTime plug-in: the machine's current time.
using System;

public class UnbiasedTime
{
    public static UnbiasedTime Instance = new UnbiasedTime();

    public DateTime Now()
    {
        return DateTime.Now;
    }
}
