/*
 * Shows an integer as a row of digit sprites, naming each sprite prefix + digit + suffix,
 * right-aligned and zero-padded to the number of sprites.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Data;

public class UINumSprite : MonoBehaviour 
{
    #region Ref Data
    [SerializeField]
    private string m_strPrefix;                             //前缀
    [SerializeField]
    private string m_strSuffix;                             //后缀
    [SerializeField]
    private UISprite[] m_ArraySprite;                       //数字Sprite
    #endregion Ref Data
    #region Unity Event
    private void Start()
    {
        // Null slots only produce a warning here and are skipped when digits are written.
        for (int nIndex = 0; nIndex < m_ArraySprite.Length; nIndex++)
        {
            if (m_ArraySprite[nIndex] == null)
            {
                Debug.LogWarning("UINumSprite SetNumValue,NullException ,Check ArrayList has no Empty. In Obj :" + gameObject.name + " ,Index:" + nIndex);
            }
        }
    }
    #endregion Unity Event

    #region UI method
    public void SetNumValue(int nValue)
    {

        // Example with 2 sprites, prefix "p" and suffix "s": 7 becomes "07", giving sprite names
        // p0s and p7s. Leading characters beyond the sprite count are skipped, including the minus
        // sign, as in -5 becoming "-05".
        string strValue = nValue.ToString("D" + m_ArraySprite.Length.ToString());
        int nIndexSprite = m_ArraySprite.Length - 1;
        string strValueEle = null;

        for (int nIndexChar = strValue.Length - 1; nIndexChar >= 0; nIndexChar--)
        {
            strValueEle = strValue[nIndexChar].ToString();
            if (nIndexSprite >= 0 && m_ArraySprite[nIndexSprite] != null)
            {
                m_ArraySprite[nIndexSprite].spriteName = m_strPrefix + strValueEle + m_strSuffix;
            }
            nIndexSprite--;
        }
    }
    #endregion UI method

}
