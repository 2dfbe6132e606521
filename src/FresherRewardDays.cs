/*
 * Keeps a row of day checkboxes in step with a selected reward day. FresherRewardDay tags each
 * checkbox with its day. FresherRewardDays collects those tags in Start and ticks the matching box
 * in Refresh without sending a message. When the user ticks a box, it records that box's day and
 * reports it through OnChangeDay.
 */
using System;
using UnityEngine;

public class FresherRewardDay : MonoBehaviour
{
    [SerializeField]
    ERewardDay day = ERewardDay.eDay1;
    
    public ERewardDay Day
    {
        get { return day; }
    }
    
    public int IntDay
    {
        // Casts through byte, so the enum's underlying value comes back as an int.
        get { return (byte)day; }
    }
}

public class FresherRewardDays : MonoBehaviour
{
    public UICheckboxExtern[] checkBoxes;
    
    FresherRewardDay[] dayComs;
    
    public ERewardDay CurDay { get; set; }
    
    public Action<ERewardDay> OnChangeDay;
    
    void Start()
    {
        dayComs = new FresherRewardDay[checkBoxes.Length];
        for (int i = 0; i < checkBoxes.Length; ++i)
        {
            dayComs[i] = checkBoxes[i].GetComponent<FresherRewardDay>();
            if (null == dayComs[i])
            {
                Debug.LogError("FresherRewardDays: init error");
            }
        }
    }
    
    public void Refresh()
    {
        int index = (byte)CurDay - 1;
        if (index >= 0 && index <= checkBoxes.Length)
        {
            for (int i = 0; i < checkBoxes.Length; ++i)
            {
                // Sets the state silently, so a refresh from code does not fire OnActivate and
                // loop back into OnChangeDay.
                checkBoxes[i].CheckedWithoutSendMsg = CurDay == dayComs[i].Day;
            }
        }
    }
    
    void OnActivate(bool isChecked)
    {
        // Unchecks are ignored, so only a box turning on changes CurDay.
        if (isChecked == true)
        {
            UICheckboxExtern check = UICheckboxExtern.current;
            CurDay = check.gameObject.GetComponent<FresherRewardDay>().Day;
            
            if (OnChangeDay != null)
            {
                OnChangeDay(CurDay);
            }
        }
    }
}
