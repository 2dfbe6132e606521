/*
 * Handles the server's replies for cloth decomposition and the mystical store. Once
 * RegistNetMessage has bound the five reply types on the shared NetMsgObserver, each handler
 * downcasts the incoming GameMsgBase to its own message class. It then copies the fields into the
 * static ClothDecomposeData, or shows a tip box when the reply carries an error code. A reply that
 * fails the downcast is logged as an error and otherwise ignored, except in the store refresh
 * handler, which drops it without logging. Nothing here sends requests; the handlers only react to
 * what arrives.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.ClothDecompose;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;

namespace PrideLor.Client.Logic.ClothDecompose
{
    /// <summary>
    /// 服装分解逻辑
    /// </summary>
    public class ClothDecomposeLogic : BaseLogic
    {
        /// <summary>
        /// 创建网络处理逻辑
        /// </summary>
        /// <param name="netObserver"></param>
        public ClothDecomposeLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        /// <summary>
        /// 创建Logic
        /// </summary>
        /// <param name="netObserver"></param>
        /// <returns></returns>
        public static ClothDecomposeLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new ClothDecomposeLogic(netObserver);
        }

        /// <summary>
        /// 注册网络消息
        /// </summary>
        public override void RegistNetMessage()
        {
            // The base class registration runs before this class adds its own five processors.
            base.RegistNetMessage();

            //Add Net Msg Processor
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetClothDecomposeInfoResult, OnGetClothDecomposeInfoResult);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ClothDecomposeResult, OnClothDecomposeResult);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMysticalStoreInfoResult, OnGetMysticalStoreInfoResult);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncMysticalStoreInfo, OnSyncMysticalStoreInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshMysticalStoreResult, OnRefreshMysticalStoreResult);
        }

        #region Msg Processor

        /// <summary>
        /// 拉取配置返回
        /// </summary>
        /// <param name="Msg"></param>
        private void OnGetClothDecomposeInfoResult(GameMsgBase Msg)
        {
            // The as cast yields null instead of throwing when the message has another type, and
            // the null check below relies on that.
            GameMsg_S2C_GetClothDecomposeInfoResult msg = Msg as GameMsg_S2C_GetClothDecomposeInfoResult;
            if (msg != null)
            {
                ClothDecomposeData.SerializeDecomposeInfoResult(msg.m_listConfig);
            }
            else
            {
                UnityEngine.Debug.LogError("ClothDecomposeLogic.OnGetClothDecomposeInfoResult parse msg failed");
            }
        }

        /// <summary>
        /// 服装分解结果返回
        /// </summary>
        /// <param name="Msg"></param>
        private void OnClothDecomposeResult(GameMsgBase Msg)
        {
            GameMsg_S2C_DecomposeResult msg = Msg as GameMsg_S2C_DecomposeResult;
            if (msg != null)
            {
                // Any code other than the success value becomes a tip key by appending its integer
                // value, so an error of value 3 looks up "ClothDecompose_DecomposeRes_3"; the tips
                // are keyed by error number.
                if (msg.m_Error != Common.EClothDecomposeError.EClothDecomposeError_Scuess)
                {
                    string sTips = SystemTips.GetTipsContent("ClothDecompose_DecomposeRes_" + (int)msg.m_Error);
                    TipsBoxMgr.ShowOKTipsBox(sTips);
                }
                else
                {
                    // Only on success is the data layer told to update; a failure leaves
                    // ClothDecomposeData untouched.
                    ClothDecomposeData.OnDecomposeSuc();
                }
            }
            else
            {
                UnityEngine.Debug.LogError("ClothDecomposeLogic.OnClothDecomposeResult parse msg failed");
            }
        }

        /// <summary>
        /// 拉取神秘商店配置返回
        /// </summary>
        /// <param name="Msg"></param>
        private void OnGetMysticalStoreInfoResult(GameMsgBase Msg)
        {
            GameMsg_S2C_GetMysticalStoreInfoResult msg = Msg as GameMsg_S2C_GetMysticalStoreInfoResult;
            if (msg != null)
            {
                // The cost configuration and the daily refresh cap arrive in the same reply and
                // are stored together.
                ClothDecomposeData.SerializeCostConfig(msg.m_listConfig);
                ClothDecomposeData.MaxDailyRefreshCount = msg.m_MaxDailyRefreshCount;
            }
            else
            {
                UnityEngine.Debug.LogError("ClothDecomposeLogic.OnGetMysticalStoreInfoResult parse msg failed");
            }
        }

        /// <summary>
        /// 神秘商店信息下发
        /// </summary>
        /// <param name="Msg"></param>
        private void OnSyncMysticalStoreInfo(GameMsgBase Msg)
        {
            GameMsg_S2C_SyncMysticalStoreInfo msg = Msg as GameMsg_S2C_SyncMysticalStoreInfo;
            if (msg != null)
            {
                ClothDecomposeData.SerializeComposeInfo(msg.m_MallList);
                ClothDecomposeData.AlreadyRefreshCount = msg.m_AlreadyRefreshCount;
                // The server sends a relative countdown, which is added to the current game time
                // to store an absolute moment; a countdown of 600 received at time 1000 gives a
                // NextRefreshTime of 1600.
                ClothDecomposeData.NextRefreshTime = msg.m_CountDown + GameUnixTime.Now;
                ClothDecomposeData.RateLeftCount = msg.m_RateLeftCount;
            }
            else
            {
                UnityEngine.Debug.LogError("ClothDecomposeLogic.OnSyncMysticalStoreInfo parse msg failed");
            }
        }

        /// <summary>
        /// 刷新商店结果
        /// </summary>
        /// <param name="Msg"></param>
        private void OnRefreshMysticalStoreResult(GameMsgBase Msg)
        {
            GameMsg_S2C_RefreshMysticalStoreResult msg = Msg as GameMsg_S2C_RefreshMysticalStoreResult;
            if (msg != null)
            {
                // A successful refresh needs no action here. Only failures are shown, keyed as
                // "ClothCompose_RefreshRes_" plus the error's integer value, which is a different
                // prefix from the decompose errors.
                if (msg.m_nError != Common.EMysticalStoreError.EMysticalStoreError_Success)
                {
                    string sTips = SystemTips.GetTipsContent("ClothCompose_RefreshRes_" + (int)msg.m_nError);
                    TipsBoxMgr.ShowOKTipsBox(sTips);
                }
            }
        }
        #endregion
    }
}
