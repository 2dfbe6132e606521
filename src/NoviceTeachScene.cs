/*
 * Scene hook for the tutorial scene: it fixes the camera, places the preview player at the scene's
 * first stand position with the default style, and on destroy makes the main player visible again
 * after NoviceTeachContr hid it.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Tips;

public class NoviceTeachScene : IScenceType {

    private SceneBehaviourBase m_SceneBehaviour = null;

	private void Awake () 
    {
        m_SceneBehaviour = gameObject.GetComponent<SceneBehaviourBase>();
	}

    private void Start()
    {
        m_SceneBehaviour.CameraFixed(true);
    }

    public override System.Collections.IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        if (m_SceneBehaviour == null)
        {
            yield break;
        }

        // Without a stand point no preview player is placed.
        UnityEngine.Transform trans = m_SceneBehaviour.GetStandPlayerPosition(0, 0);
        if (trans == null)
        {
            yield break;
        }

        NoviceTeachData.SetPlayerTransform(trans);
        NoviceTeachData.ShowPlayer(NoviceTeachData.DefaultStyle);
 
        yield return null;
    }

    private void OnDestroy()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            player.IsToShow = true;
        }
    }
}
