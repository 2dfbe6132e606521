/*
 * Read-only player identity. RoleName is typed object, not string.
 */
namespace PrideLor.Client.Common
{
    public interface IStarMentorPlayer
    {
        uint RoleID { get; }

        Sex_Type SexType { get; }

        object RoleName { get; }
    }
}
