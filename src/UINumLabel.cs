/*
 * Shows an integer as separate digit labels, one UILabel per digit, right-aligned and zero-padded
 * to the number of labels. The value -1 is shown as a dash in every label.
 */
using UnityEngine;
using System.Collections;
using System;
using PrideLor.Client.Data;

public class UINumLabel : MonoBehaviour
{    
    #region Ref Data
    [SerializeField]
    private UILabel[] m_ArrayLabel;                        //数字Label
    #endregion Ref Data


    #region Unity Event
    private void Start()
    {
        // Null slots only produce a warning here. The digit path of SetNumValue skips them when
        // writing.
        for (int nIndex = 0; nIndex < m_ArrayLabel.Length; nIndex++)
        {
            if (m_ArrayLabel[nIndex] == null)
            {
                Debug.LogWarning("UINumLabel SetNumValue,NullException ,Check ArrayList has no Empty. In Obj :" + gameObject.name + " ,Index:" + nIndex);
            }
        }
    }
    #endregion Unity Event

    #region UI method
    public void SetNumValue(int nValue)
    {
        if (nValue == -1)
        {
            for (int nIndexLabel = 0; nIndexLabel < m_ArrayLabel.Length; nIndexLabel++)
            {
                m_ArrayLabel[nIndexLabel].text = "-";
            }

        }
        else
        {
            // Example with 3 labels: 42 becomes "042" and fills the labels with 0, 4 and 2. 1234
            // becomes "1234" and is written from the right, so the labels show 2, 3 and 4 and the
            // extra leading digit is dropped.
            string strValue = nValue.ToString("D" + m_ArrayLabel.Length.ToString());
            int nIndexLabel = m_ArrayLabel.Length - 1;
            string strValueEle = null;
            for (int nIndexChar = strValue.Length - 1; nIndexChar >= 0; nIndexChar--)
            {
                strValueEle = strValue[nIndexChar].ToString();
                if (nIndexLabel >= 0 && m_ArrayLabel[nIndexLabel] != null)
                {
                    m_ArrayLabel[nIndexLabel].text = strValueEle;
                }
                nIndexLabel--;
            }
        }
    }
    #endregion UI method

}
