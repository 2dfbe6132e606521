/*
 * Opens and closes a set of filter popups, each tied to one filter type. OnInit shrinks every
 * popup, and OnShowFilter opens each popup whose type matches the one requested and shrinks the
 * rest. A popup opens by moving from its button's position to its set local position while scaling
 * up with a bounce, using iTween.
 */
using System;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using UnityEngine;

public class HandbookUI_FilterUI : MonoBehaviour
{
    [Serializable]
    private class HandbookUI_Filter
    {
        [SerializeField]
        private HandbookUIClothFilterType mFilterType;
        [SerializeField]
        private GameObject mRoot;
        [SerializeField]
        private Transform mBtnGo;
        [SerializeField]
        private Vector3 m_ShowPos = Vector3.zero;

        public HandbookUIClothFilterType FilterType
        {
            get { return mFilterType; }
        }

        public void Init()
        {
            // Popups are hidden by shrinking them to almost zero instead of deactivating them, so
            // Show can scale them back up.
            mRoot.transform.localScale = Vector3.one * 0.0001f;
        }

        public void Show(bool bShow)
        {
            float playerTime = 0.3f;
            // Each time, the popup starts at its button's world position, so opening moves it
            // outward from the button.
            mRoot.transform.position = mBtnGo.position;
            if (bShow)
            {
                Hashtable moveTable = new Hashtable();
                moveTable.Add("islocal", true);
                moveTable.Add("time", playerTime);
                moveTable.Add("position", m_ShowPos);
                iTween.MoveTo(mRoot, moveTable);

                Hashtable hashTale = new Hashtable();
                hashTale.Add("islocal", true);
                hashTale.Add("time", playerTime);
                hashTale.Add("easetype", iTween.EaseType.easeOutBounce);
                hashTale.Add("scale", Vector3.one);
                iTween.ScaleTo(mRoot, hashTale);
            }
            else
            {
                mRoot.transform.localScale = Vector3.one * 0.0001f;
            }
        }
    }

    public enum HandbookUIClothFilterType : byte
    {
        /// <summary>
        /// OnClickClose passes None to shrink every popup whose type is not None.
        /// </summary>
        None        = 0, // 关闭
        EffectLevel = 1, // 品味
        ClothType   = 2, // 类型
        Sort        = 3,   // 排序
    }
    [SerializeField]
    private HandbookUI_Filter[] mFilterArray;

    public void OnShowFilter(HandbookUIClothFilterType filterType)
    {
        for (int i = 0; i < mFilterArray.Length; i++)
        {
            mFilterArray[i].Show(filterType == mFilterArray[i].FilterType);
        }
    }

    public void OnInit()
    {
        for (int i = 0; i < mFilterArray.Length; i++)
        {
            mFilterArray[i].Init();
        }
    }
    
    void OnClickClose()
    {
        OnShowFilter(HandbookUIClothFilterType.None);
    }
}
