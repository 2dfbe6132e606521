/*
 * Pairs a StarMentorPlayerPos with an array of IStarMentorPlayer; both are set only in the
 * constructor.
 */
namespace PrideLor
{
    namespace Client
    {
        namespace Common
        {
            public class StarMentorInviteData
            {
                public StarMentorInviteData(StarMentorPlayerPos playerType, IStarMentorPlayer[] player)
                {
                    PlayerType = playerType;
                    // The array reference is stored as given, so later changes the caller makes to
                    // its elements show through Players.
                    Players = player;
                }

                public StarMentorPlayerPos PlayerType
                {
                    get;
                    private set;
                }

                public IStarMentorPlayer[] Players
                {
                    get;
                    private set;
                }
            }
        }
    }
}
