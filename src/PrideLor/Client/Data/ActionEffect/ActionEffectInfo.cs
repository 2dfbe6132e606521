namespace PrideLor.Client.Data.ActionEffect
{
    /// <summary>
    /// An entry of the action effect table, with the male and the female version of the action.
    /// </summary>
    public class ActionEffectInfo
    {
        public ActionEffectBaseInfo MaleInfo = new ActionEffectBaseInfo();
        public ActionEffectBaseInfo FemaleInfo = new ActionEffectBaseInfo();
    }
}
