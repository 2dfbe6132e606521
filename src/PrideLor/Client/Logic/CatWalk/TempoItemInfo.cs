namespace PrideLor.Client.Logic.CatWalk
{
    /// <summary>
    /// One beat of a stage's tempo mode, how the player met it.
    /// </summary>
    public class TempoItemInfo
    {
        public TempoClickState ClickState;
    }
}
