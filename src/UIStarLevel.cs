/*
 * Shows a star rating as a row of slots laid out by the required UIGrid. Each slot has a filled
 * and an empty sprite, and only one of the two is shown at a time. In the editor, OnValidate
 * builds a child object with both sprites for every configured slot that has no child yet, and the
 * RemoveExtra context menu destroys children beyond the slot count. Both of these ask the grid to
 * reposition. At runtime SetStarNum shows the fill sprite on the first num slots and the empty
 * sprite on the rest.
 */
using System;
using UnityEngine;
using Object=UnityEngine.Object;
using CommonFunc=PrideLor.Client.Common.CommonFunc;

[ExecuteInEditMode]
[RequireComponent(typeof(UIGrid))]
public class UIStarLevel : MonoBehaviour {

    /// <summary>
    /// One star slot. Its sprite fields are serialized so that slots built in the editor keep their
    /// references.
    /// </summary>
    [Serializable]
    public class StarLevel
    {
        #region SerializeProperty

        [SerializeField]
        private UISprite m_FillSpr;
        [SerializeField]
        private UISprite m_EmptySpr;

        #endregion

        #region Proprety

        public UISprite FillSpr
        {
            get { return m_FillSpr; }

        }

        #endregion

        #region Method

        /// <summary>
        /// Creates two sibling children under parent that share one atlas and sit on the same layer
        /// as the slot objects. SetParent with false keeps their local transform instead of their
        /// world one.
        /// </summary>
        public void CreateInstance(Transform parent, UIAtlas atalas, string fillSpr, string emptySpr)
        {
            GameObject gofSpr = new GameObject("fillSpr");
            GameObject goEptSpr = new GameObject("emptySpr");

            m_FillSpr = gofSpr.AddComponent<UISprite>();
            m_EmptySpr = goEptSpr.AddComponent<UISprite>();

            m_FillSpr.atlas = atalas;
            m_EmptySpr.atlas = atalas;
            m_FillSpr.spriteName = fillSpr;
            m_EmptySpr.spriteName = emptySpr;

            gofSpr.transform.SetParent(parent, false);
            goEptSpr.transform.SetParent(parent, false);

            gofSpr.gameObject.layer = 31;
            goEptSpr.gameObject.layer = 31;

        }

        /// <summary>
        /// Exactly one sprite of the pair is active: true shows the fill sprite and false shows the
        /// empty one.
        /// </summary>
        public void SetActive(bool active)
        {
            UIUtils.SetActive<UISprite>(m_FillSpr, active);
            UIUtils.SetActive<UISprite>(m_EmptySpr, !active);
        }

        #endregion
    }

    #region SerializeProperty

    [SerializeField]
    private UIAtlas m_Atalas;

    [SerializeField]
    private string m_FillName;
    [SerializeField]
    private string m_EmptyName;


    [SerializeField]
    private StarLevel[] m_Levels;

    #endregion

    #region Proprety

    /// <summary>
    /// Counts the configured slots, not the lit stars.
    /// </summary>
    public int Level
    {
        get { return m_Levels.Length; }
    }

    #endregion

    /// <summary>
    /// This stays null until Start runs, so editor calls made before then skip the reposition
    /// request.
    /// </summary>
    private UIGrid m_Grid;

    #region Mono

    private void Start()
    {
        m_Grid = GetComponent<UIGrid>();
    }

    #endregion

    #region Method

    /// <summary>
    /// The loop compares against an unsigned count. For example, num 3 with 5 slots lights slots 0
    /// to 2 and shows empty sprites on 3 and 4. A num above the slot count lights every slot.
    /// </summary>
    public void SetStarNum(uint num)
    {
        for (int itr = 0; itr < m_Levels.Length; ++itr)
        {
            m_Levels[itr].SetActive(itr < num);
        }
    }

    public void SetStarNum(uint num, bool isActive)
    {
        for (int itr = 0; itr < m_Levels.Length; ++itr)
        {
            // With isActive false every slot shows its empty sprite whatever num is; with true
            // this behaves like SetStarNum(num).
            m_Levels[itr].SetActive(itr < num ? isActive : false);
        }
    }

    #endregion

    #region EDITOR


    [ContextMenu("RemoveExtra")]
    private void RemoveExtra()
    {
        // The child at index Length is removed each time, so the first Length children are kept
        // and later ones are destroyed one by one until the counts match.
        while (transform.childCount > m_Levels.Length)
        {
            DestroyImmediate(transform.GetChild(m_Levels.Length).gameObject);
        }
        if (m_Grid != null)
        {
            m_Grid.repositionNow = true;
        }
    }

    void OnValidate()
    {
        // Only appends slots from the current child count upward. Existing children are never
        // rebuilt, so later changes to the atlas or sprite names do not reach them.
        if (transform.childCount < m_Levels.Length)
        {
            GameObject gotemp = null;
            for (int itr = transform.childCount; itr < m_Levels.Length; ++itr)
            {
                gotemp = new GameObject(itr.ToString());
                gotemp.layer = 31;
                gotemp.transform.localPosition = Vector3.zero;
                gotemp.transform.localRotation = Quaternion.identity;
                gotemp.transform.localScale = Vector3.one;
                // The local values set above are kept because SetParent is called with
                // worldPositionStays false.
                gotemp.transform.SetParent(transform,false);

                m_Levels[itr].CreateInstance(gotemp.transform, m_Atalas, m_FillName, m_EmptyName);
            }
        }

        if (m_Grid != null)
        {
            m_Grid.repositionNow = true;
        }


    }

    #endregion

}
