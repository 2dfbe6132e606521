/*
 * Gives the partial builder class a public parameterless constructor that performs no
 * initialization.
 */
using UnityEngine;
namespace PrideLor.Client.Network
{
    public partial class MsgFactoryBuilder
    {
        public MsgFactoryBuilder()
        {

        }
    }
    
}
