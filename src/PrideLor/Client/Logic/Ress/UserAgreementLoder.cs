/*
 * Decodes the whole buffer with the encoding CommonFunc.GetCharsetEncoding returns and stores it
 * as the agreement text in one piece. An empty or missing buffer is only logged, and SetContent is
 * not called.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using UnityEngine;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the user agreement's text into StaticData.AgreementMgr.
    /// </summary>
    public class UserAgreementLoder : TxtDataLoader
    {
        public override void LoadDataFromBuffer(byte[] bytes)
        {
            if (bytes != null && bytes.Length > 0)
            {
                StaticData.AgreementMgr.SetContent(CommonFunc.GetCharsetEncoding().GetString(bytes));
            }
            else
            {
                Debug.LogError("UserAgreementLoder, Load txt Error");
            }
        }
    }
}
