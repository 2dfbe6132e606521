/*
 * Text data loader that hands its buffer to AndroidAssetConfig.Load; a null or empty buffer is not
 * passed on and only logs an error.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.AndroidAssetConfig;
using UnityEngine;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// 安卓动态资源数据
    /// </summary>
    public class AndroidAssetLoader : TxtDataLoader
    {
        public AndroidAssetLoader()
        { }

        //-----------------------------------------------------------------------
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            // Because of the length check, empty buffers never reach the config, which is left as
            // it was.
            if (bytes != null && bytes.Length > 0)
            {
                AndroidAssetConfig.Load(bytes);
            }
            else
            {
                Debug.LogError("SystemTipsLoader AndroidAssetLoader, Load txt Error");
            }
        }
    }
}
