/*
 * Holds scheduled calls. TimeLineElement holds a time, a function name and a list of positional
 * arguments. QueueTimeLine holds its own time value and a first-in, first-out queue of elements.
 * Elements come out in the order they were added, not sorted by m_Time, and Dequeue on an empty
 * queue throws InvalidOperationException.
 */
using System;
using System.Diagnostics;
using System.Collections;					// ArrayList
using System.Collections.Generic;			// Queue
using UnityEngine;

public class TimeLineElement
{
    public float m_Time;
    public string m_functionName;
    ArrayList m_Param = new ArrayList();

    public void pushParam(object param)
    {
        m_Param.Add( param );
    }

    public void SetParam(int nIndex, object param)
    {
        // Only existing slots can be replaced. An index at or past Count is logged and ignored,
        // while a negative index reaches the ArrayList indexer and throws
        // ArgumentOutOfRangeException.
        if (m_Param.Count <= nIndex)
        {
            UnityEngine.Debug.Log("TimeLineElement SetParam,  m_Param.Count <= nIndex " + m_Param.Count + "  " + nIndex);
            return;
        }

        m_Param[nIndex] = param;
    }

    public object GetParamByIndex(int Index)
    {
        // An index out of range returns null, which looks the same as a stored null.
        if (Index >= 0 && Index < m_Param.Count)
        {
            return m_Param[Index];
        }
        return null;
    }
};

public class QueueTimeLine
{
    private float mTime;
    //按照 时间点 执行方法（时间，方法名）
    private Queue<TimeLineElement> mQueueTimeLine = new Queue<TimeLineElement>();

    public QueueTimeLine(float time)
    {
        mTime = time;
    }

    public float Time
    {
        get
        {
            return mTime;
        }
    }
    /// <summary>
    /// 列表中元素的个数
    /// </summary>
    public int Count
    {
        get
        {
            return mQueueTimeLine.Count;
        }
    }

    public TimeLineElement Dequeue()
    {
        return mQueueTimeLine.Dequeue();
    }

    public void AddTime(TimeLineElement tle)
    {
        // The element is appended at the back whatever its m_Time is.
        mQueueTimeLine.Enqueue(tle);
    }
    public void Clear()
    {
        mQueueTimeLine.Clear();
    }
}
