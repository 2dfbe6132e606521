/*
 * Forwards a click on a star-show headline to the current scene's StarShowScene, passing its
 * configured sex type and index. The component is cached after the first successful lookup; if the
 * lookup fails, it is tried again on the next click.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Tips;

public class StarShowSceneEvent : MonoBehaviour
{
    [SerializeField]
    Sex_Type m_SexType;
    [SerializeField]
    byte m_Index;

    StarShowScene m_CurScene;

    void OnClick()
    {
        if (m_CurScene == null)
        {
            SceneBehaviourBase curScene = CommonLogicData.CurrentSceneBehaviour;
            if (curScene != null)
            {
                m_CurScene = curScene.GetComponent<StarShowScene>();
            }
        }

        if (m_CurScene != null)
        {
            m_CurScene.OnClickHeadline(m_SexType, m_Index);
        }
        else
        {
            Debug.LogError("StarShowSceneEvent.OnClick m_CurScene can not be null");
        }
    }
}
