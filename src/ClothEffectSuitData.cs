/// <summary>
/// One suit of the cloth effect library; the library keeps the suits in a linked list, and the
/// detail preview is opened on one node of it.
/// </summary>
public class ClothEffectSuitData
{
}
