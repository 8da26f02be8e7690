/*
 * Tests whether a given moment has reached a stored date-time string plus n hours or n minutes,
 * returning the remaining span through a ref parameter; the two methods differ only in the unit
 * added.
 */
using UnityEngine;
using System;

public class GameTime
{
    
    public GameTime()
    {
    }

    /// <summary>
    /// 时间是否已过n小时
    /// </summary>
    /// <returns></returns>
    public static bool IsPassedHours(DateTime timeNow, ref string lastLoginGameTime, int n, ref TimeSpan timeSpan)
    {
        // An empty string means no stored time, so the method returns false without touching
        // timeSpan.
        if (lastLoginGameTime.Length == 0)
        {
            return false;
        }

        DateTime t1 = timeNow;
        DateTime t2 = Convert.ToDateTime(lastLoginGameTime);
        t2 = t2.AddHours(n);
        // The span is target minus now and goes negative once passed; e.g. stored 10:00, n 2 and
        // now 13:00 give -1 hour and true.
        timeSpan = t2.Subtract(t1);
        if (t1 < t2)
        {
            return false;
        }
        return true;
    }

    // 真实世界时间，elapesed 是否已走完了分钟数
    internal static bool IsPassedMin(DateTime now, ref string startDatetime, int n, ref TimeSpan timeSpan)
    {
        if (startDatetime.Length == 0)
        {
            return false;
        }

        DateTime t1 = now;
        DateTime t2 = Convert.ToDateTime(startDatetime);
        t2 = t2.AddMinutes(n);
        timeSpan = t2.Subtract(t1);
        if (t1 < t2)
        {
            return false;
        }
        return true;
    }
}
