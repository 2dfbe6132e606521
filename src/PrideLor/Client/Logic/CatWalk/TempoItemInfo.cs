namespace PrideLor.Client.Logic.CatWalk
{
    /// <summary>
    /// Missing from the first commit and written from its users (the catwalk and star PK scenes):
    /// one beat of a stage's tempo mode, how the player met it.
    /// </summary>
    public class TempoItemInfo
    {
        public TempoClickState ClickState;
    }
}
