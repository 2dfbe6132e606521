/*
 * Where a title resource comes from: none, FromAtlas or FormParticle.
 */
namespace PrideLor.Client.Data.Title
{
    public enum TitleResFrom : byte
    {
        None,
        FromAtlas,
        FormParticle
    }
}
