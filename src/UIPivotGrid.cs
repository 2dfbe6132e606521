/// <summary>
/// A grid whose cells are laid out as NGUI's UIGrid lays them out, on Start and on Reposition.
/// </summary>
public class UIPivotGrid : UIGrid
{
}
