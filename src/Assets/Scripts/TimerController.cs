/*
 * Runs callbacks after a delay, once or repeatedly, from a static table that all TimerController
 * instances share. setTimeout stores a TimeoutInfo under a new integer key and clearTimeout
 * removes it. Each Update subtracts the frame's deltaTime and fires whatever reaches zero, so
 * timers advance only while a TimerController is active.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public delegate void TimeoutDelegate();

public class TimeoutInfo
{
    public float timeLeft;
    public float timeoutInterval;
    public bool isRepeat;
    public TimeoutDelegate timeoutDelegate;

    public TimeoutInfo(float pInterval, bool pIsRepeat, TimeoutDelegate pDelegate)
    {
        timeLeft = pInterval;
        timeoutInterval = pInterval;
        isRepeat = pIsRepeat;
        timeoutDelegate = pDelegate;
    }
}

public class TimerController : MonoBehaviour
{
    static int timerCount = -1;
    static Dictionary<int, TimeoutInfo> timeoutDic = new Dictionary<int, TimeoutInfo>();

    void Update()
    {
        List<int> timeoutKeyList = new List<int>();
        // Keys are copied so callbacks can add or clear timers mid-loop; timers added now start
        // ticking next frame.
        List<int> allKeyList = new List<int>(timeoutDic.Keys);

        foreach (int curKey in allKeyList)
        {
            // An earlier callback this frame may have cleared this key.
            if (timeoutDic.ContainsKey(curKey))
            {
                TimeoutInfo curInfo = timeoutDic[curKey];

                curInfo.timeLeft -= Time.deltaTime;
                if (curInfo.timeLeft <= 0)
                {
                    if (curInfo.timeoutDelegate != null)
                    { curInfo.timeoutDelegate(); }

                    if (curInfo.isRepeat)
                    {
                        // Restarting at the full interval drops the overshoot, so a repeating
                        // timer fires at most once per frame: interval 0.5 with deltaTime 0.7
                        // fires once and restarts at 0.5.
                        curInfo.timeLeft = curInfo.timeoutInterval;
                    }
                    else
                    {
                        timeoutKeyList.Add(curKey);
                    }
                }
            }
        }

        foreach (int timeoutKey in timeoutKeyList)
        {
            timeoutDic.Remove(timeoutKey);
        }
    }

	// return Key
    public static int setTimeout( float pInterval, bool isRepeat, TimeoutDelegate pTimerDelegate )
    {
        // Non-positive intervals fire at once; -1 is never a stored key.
        if(pInterval <= 0)
        {
            pTimerDelegate();
            return -1;
        }

        TimeoutInfo curInfo = new TimeoutInfo( pInterval, isRepeat, pTimerDelegate);

        // Wraps so the next key is 0 rather than overflowing.
        if (timerCount == int.MaxValue)
        {
            timerCount = -1;
        }
        timerCount += 1;
        timeoutDic.Add(timerCount, curInfo);

        return timerCount;
    }

    public static void clearTimeout(int timerKey)
    {
        if (timeoutDic.ContainsKey(timerKey))
        {
            timeoutDic.Remove(timerKey);
        }
    }
}
