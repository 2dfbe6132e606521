/*
 * Byte-sized lucky kinds with explicit values, None 0 through 3.
 */
namespace PrideLor.Client.Common
{
    public enum PickUpLucky:byte
    {
        None=0,
        BlackAfrica=1,//黑人
        Normal=2,//黄种人
        WhiteEurope=3//白种人
    }
}
