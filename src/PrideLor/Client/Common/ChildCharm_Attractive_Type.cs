namespace PrideLor.Client.Common
{
    /// <summary>
    /// The sort kinds of the child shop's clothes; Invalid is the unset one.
    /// </summary>
    public enum ChildCharm_Attractive_Type : byte
    {
        CharmChildCloth_Invalid,
    }
}
