namespace PrideLor.Client.Common
{
    /// <summary>
    /// What a scene behaviour handler's DoBehaviour and StopBehaviour messages carry: the player,
    /// the scene item they use, how they use it with a partner, and how long a one-shot use lasts.
    /// </summary>
    public class SceneBehaviourParam
    {
        public PlayerBase m_Player;
        public ISceneItem m_SceneItem;
        public byte m_PartnerType;
        public float m_Duration;
    }
}
