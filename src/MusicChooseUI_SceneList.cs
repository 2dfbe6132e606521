using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data.Scene;
using static PrideLor.Client.Data.StaticData;

/// <summary>
/// The scenes a room can dance in, as MusicChooseUI_ModeList lists the modes. Selecting a scene
/// clicks it on the window (OnSceneChange), as a player's click would; the arrows show on the sides
/// that have more scenes.
/// </summary>
public class MusicChooseUI_SceneList : MonoBehaviour
{
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private GameObject m_ElemPreb;
    [SerializeField]
    private GameObject m_Window;
    [SerializeField]
    private UISprite m_LeftArrow;
    [SerializeField]
    private UISprite m_RightArrow;
    [SerializeField]
    private GameObject m_BothArrow;

    private int mSelectScene;

    /// <summary>
    /// Lists the scene table and starts loading the scenes' icons.
    /// </summary>
    public void ResetSceneList()
    {
        m_Grid.DestoryItems();
        List<CSceneInfo> scenes = SceneDataMgr.GetAllScenes();
        for (int i = 0; i < scenes.Count; i++)
        {
            GameObject go = Instantiate(m_ElemPreb, m_ElemPreb.transform.position, m_ElemPreb.transform.rotation) as GameObject;
            MusicChooseUI_SceneItem item = go != null ? go.GetComponent<MusicChooseUI_SceneItem>() : null;
            if (item == null)
            {
                Destroy(go);
                continue;
            }
            m_Grid.AddItemToGrid(go);
            item.InitScene(scenes[i]);
            item.ResetScene();
        }
    }

    public void SelectScene(int sceneID)
    {
        if (mSelectScene == sceneID)
        {
            return;
        }
        foreach (GameObject go in m_Grid.GridItems)
        {
            MusicChooseUI_SceneItem item = go != null ? go.GetComponent<MusicChooseUI_SceneItem>() : null;
            if (item != null && item.SceneID == sceneID)
            {
                mSelectScene = sceneID;
                if (m_Window != null)
                {
                    m_Window.SendMessage("OnSceneChange", go, SendMessageOptions.DontRequireReceiver);
                }
                break;
            }
        }
    }

    /// <summary>
    /// The first scene shows only the right arrow, the last only the left, others both.
    /// </summary>
    public void CheckScene(int sceneID)
    {
        mSelectScene = sceneID;
        List<GameObject> items = m_Grid.GridItems;
        int index = items.FindIndex(go => go != null && go.GetComponent<MusicChooseUI_SceneItem>().SceneID == sceneID);
        bool first = index == 0;
        bool last = index == items.Count - 1;
        m_BothArrow.SetActive(!first && !last);
        m_LeftArrow.gameObject.SetActive(last && !first);
        m_RightArrow.gameObject.SetActive(first);
    }

    public void RevertSceneList()
    {
        mSelectScene = 0;
    }

    public void ReleaseSceneList()
    {
        foreach (GameObject go in m_Grid.GridItems)
        {
            MusicChooseUI_SceneItem item = go != null ? go.GetComponent<MusicChooseUI_SceneItem>() : null;
            if (item != null)
            {
                item.ReleasScene();
            }
        }
    }
}
