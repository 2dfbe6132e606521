using UnityEngine;

/// <summary>
/// A checkbox of a group under radioButtonRoot in which at most radioMultiCount boxes may be
/// checked at once. A check sends functionName to eventReceiver, an uncheck uncheckFunctionName, and
/// a check refused because the group is full forbiddenFunctionName, each with the box's object.
/// </summary>
public class UIMultiCheckbox : MonoBehaviour
{
    public GameObject eventReceiver;
    public string functionName = "OnInviteChoose";
    public string uncheckFunctionName = "OnInviteUnchoose";
    public string forbiddenFunctionName = "OnInviteForbidden";
    public Transform radioButtonRoot;
    public int radioMultiCount = 1;
    public bool startsChecked = false;
    [SerializeField]
    private GameObject m_CheckMark;

    private bool mChecked;
    private bool mStarted;

    public bool isChecked { get { return mChecked; } }

    public bool CheckedInstantly
    {
        set { Set(value); }
    }

    void Start()
    {
        if (!mStarted)
        {
            mStarted = true;
            Set(startsChecked);
        }
    }

    void OnClick()
    {
        if (enabled)
        {
            Set(!mChecked);
        }
    }

    private void Set(bool state)
    {
        mStarted = true;
        // A box is not checked once the group already holds as many checked boxes as it allows.
        if (state && !mChecked && radioButtonRoot != null && CheckedCount() >= radioMultiCount)
        {
            Send(forbiddenFunctionName);
            return;
        }
        if (mChecked == state)
        {
            return;
        }
        mChecked = state;
        if (m_CheckMark != null)
        {
            m_CheckMark.SetActive(state);
        }
        Send(state ? functionName : uncheckFunctionName);
    }

    private void Send(string function)
    {
        if (eventReceiver != null && !string.IsNullOrEmpty(function))
        {
            eventReceiver.SendMessage(function, gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    private int CheckedCount()
    {
        int count = 0;
        UIMultiCheckbox[] boxes = radioButtonRoot.GetComponentsInChildren<UIMultiCheckbox>(true);
        for (int i = 0; i < boxes.Length; ++i)
        {
            if (boxes[i].radioButtonRoot == radioButtonRoot && boxes[i].mChecked)
            {
                count++;
            }
        }
        return count;
    }
}
