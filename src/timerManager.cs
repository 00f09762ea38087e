/*
 * Runs one-shot countdown timers in Update through a persistent singleton. Each timer gets an
 * increasing id and hands its optional object back to its callback.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One-shot timers: the callback gets the timer's id and the object passed to addTimer.
/// </summary>
public class timerManager : MonoBehaviour
{
    static timerManager instance;

    public delegate void TimerCallBack(int id, object obj);

    class TimerInfo
    {
        public int id;
        public float time;
        public TimerCallBack callbc;
        public object obj;
    }

    List<TimerInfo> timerList = new List<TimerInfo>();
    int lastId;

    public static timerManager GetInstance()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject();
            obj.name = "timerManager";
            DontDestroyOnLoad(obj);
            instance = obj.AddComponent(typeof(timerManager)) as timerManager;
        }
        return instance;
    }

    public void addTimer(float time, TimerCallBack callbc, object obj = null)
    {
        // Ids start at 1 and rise with each timer. The id is not returned to the caller; it is
        // passed only to the callback.
        lastId++;
        TimerInfo info = new TimerInfo();
        info.id = lastId;
        info.time = time;
        info.callbc = callbc;
        info.obj = obj;
        timerList.Add(info);
    }

    void Update()
    {
        // Looping over a copy lets callbacks add timers safely. A timer added during a callback
        // starts counting on the next frame.
        foreach (TimerInfo info in timerList.ToArray())
        {
            // The countdown uses frame time, so a 0.5-second timer at 60 frames per second fires
            // after about 30 frames. A time of zero or less fires on the next Update.
            info.time -= Time.deltaTime;
            if (info.time <= 0)
            {
                // The timer is removed before its callback runs, so each timer fires only once.
                timerList.Remove(info);
                info.callbc(info.id, info.obj);
            }
        }
    }
}
