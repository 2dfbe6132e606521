/*
 * Declares a bridged model's message GameObject and its handler for Unity animation events.
 */
using UnityEngine;

namespace PrideLor.Client.Logic.Role.StyleComponent
{
    /// <summary>
    /// 接收角色动画信息的接口,拥有桥接的MessageReceiver的模型需要继承该接口
    /// </summary>
    public interface IPlayerCoupleAni
    {
        /// <summary>
        /// 用于与道具进行信息交互的对象
        /// </summary>
        GameObject MessageRisterGameobject
        {
            get;
        }
        void PlayerAnimationEvent(AnimationEvent newEvent);
    }
}
