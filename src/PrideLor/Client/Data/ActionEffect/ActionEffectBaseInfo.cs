namespace PrideLor.Client.Data.ActionEffect
{
    /// <summary>
    /// One side of an action effect, the animation played and the effect shown with it.
    /// </summary>
    public class ActionEffectBaseInfo
    {
        public string m_ActionName = string.Empty;
        public string m_EffectName = string.Empty;
    }
}
