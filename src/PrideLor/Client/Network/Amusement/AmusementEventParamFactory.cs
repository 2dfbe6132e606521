/*
 * Maps each AmusementEvent to a callback that creates its parameter object, registering all of
 * them in the constructor. CreateProduct looks up the event, invokes the callback and stamps the
 * event ID on the result. Several events share parameter classes: MiniTrain uses the UnderseaBoat
 * class, and PendulumRide and SwingCarousel use the MerryGoRound class. Those events are therefore
 * decoded with the shared class's byte layout.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Amusement
{
    public class AmusementEventParamFactory : InstanceBase<AmusementEventParamFactory>
    {
        /// <summary>
        /// Stays null until the first AddProductLine call creates it.
        /// </summary>
        private Dictionary<AmusementEvent, CallbackReturn<AmusementEventParam>> m_FactoryDic = null;

        public 
            AmusementEventParamFactory()
        {
            AddProductLine(AmusementEvent.MerryGoRound, CreateInstance<AmusementEventParam_MerryGoRound>.Create);
            AddProductLine(AmusementEvent.ExtraExp, CreateInstance<AmusementEventParam_ExtraExp>.Create);
            AddProductLine(AmusementEvent.PushSwing, CreateInstance<AmusementEventParam_PushSwing>.Create);
            AddProductLine(AmusementEvent.UnderseaBoat, CreateInstance<AmusementEventParam_UnderseaBoat>.Create);
            AddProductLine(AmusementEvent.MiniTrain, CreateInstance<AmusementEventParam_UnderseaBoat>.Create);
            AddProductLine(AmusementEvent.PendulumRide, CreateInstance<AmusementEventParam_MerryGoRound>.Create);
            AddProductLine(AmusementEvent.SwingCarousel, CreateInstance<AmusementEventParam_MerryGoRound>.Create);
        }

        /// <summary>
        /// Returns null and logs a warning when the event has no registered callback or the
        /// callback returns null.
        /// </summary>
        public AmusementEventParam CreateProduct(AmusementEvent type)
        {
            AmusementEventParam ProductRet = null;

            CallbackReturn<AmusementEventParam> FactoryCallbackCache = null;
            if (null != m_FactoryDic)
            {
                if (m_FactoryDic.ContainsKey(type))
                {
                    FactoryCallbackCache = m_FactoryDic[type];
                }
            }

            ProductRet = null != FactoryCallbackCache ? FactoryCallbackCache() : null;

            if (null != ProductRet)
            {
                // The ID is set here because shared parameter classes cannot tell by themselves
                // which event they were created for.
                ProductRet.EventID = type;
            }
            else
            {
                Debug.LogWarning("AmusementEventParamFactory.CreateProduct ret create fail");
            }

            return ProductRet;
        }

        private void AddProductLine(AmusementEvent type, CallbackReturn<AmusementEventParam> cb)
        {
            if (null == m_FactoryDic)
            {
                m_FactoryDic 
                    = new Dictionary<AmusementEvent, CallbackReturn<AmusementEventParam>>();
            }

            // A repeated registration logs an error but still replaces the earlier callback, so
            // the last one registered wins.
            if (m_FactoryDic.ContainsKey(type))
            {
                Debug.LogError("register repeat message create func, msg type: " + type);
            }

            m_FactoryDic[type] = cb;
        }
    }
}
