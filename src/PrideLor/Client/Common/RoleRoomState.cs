
/*
 * Byte-sized states of a role in a room, None 0 through MallChangeCloth 8. Values are implicit, so
 * ordered comparisons follow declaration order: Wait 1, Equip 2, Ready 3, ToStart 4, Start 5,
 * ToEnd 6, End 7.
 */
namespace PrideLor.Client.Common
{
    public enum RoleRoomState : byte
    {
        None,
        Wait,
        Equip,                        // 装扮中                               
        Ready,                   // 准备好了                          
        ToStart,                 // 核实开始                                   
        Start,                   // 比赛开始                              
        ToEnd,                   // 核实结束                                  
        End,                     // 比赛结束                                     
        MallChangeCloth,
    }
}
