/*
 * Checks that asking for the border already worn takes it off. A no-op listener on MSGWAIT_START
 * and a handler on CurrentHeadBorderChangedEvent are added first. A UIHeadBorder_Ctrl is then
 * ticked once, and a change request for the worn id 7 is answered with a success byte. The finally
 * block removes both listeners, destroys the object and clears the border data.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.HeadBorder;
using PrideLor.Client.Network;
using PrideLor.Client.Tests.Support;
using UnityEngine;
using Xunit;

namespace PrideLor.Client.Tests.HeadBorder
{
    public class HeadBorderTests
    {
        // Choosing the head border worn takes it off: once the server agrees, none is worn and the
        // screens are told so.
        [Fact]
        public void ChoosingTheWornHeadBorderTakesItOff()
        {
            Callback<GameMsgType[], Callback> onWait = (types, timeOut) => { };
            // 99 marks that the event never fired; the handler overwrites it with the id it is
            // told.
            ushort told = 99;
            Callback<ushort> onChanged = id => told = id;
            Messenger<GameMsgType[], Callback>.AddListener("MSGWAIT_START", onWait);
            HeadBorderData.CurrentHeadBorderChangedEvent += onChanged;
            GameObject go = new GameObject("HeadBorder");
            try
            {
                UIHeadBorder_Ctrl ctrl = go.AddComponent<UIHeadBorder_Ctrl>();
                Engine.Tick(0.1f);
                // The worn border is set to the same id that is then requested, which is the case
                // where the request takes it off.
                HeadBorderData.CurrentPhotoBoxID = 7;
                ctrl.RequestChangePhotoBox(7);
                NetWriteBuffer body = new NetWriteBuffer();
                body.PutByte(0);
                LogicNet.Deliver(GameMsgType.MSG_S2C_HeadBoder_Change, body);

                Assert.Equal(0, HeadBorderData.CurrentPhotoBoxID);
                Assert.Equal(0, told);
            }
            finally
            {
                Object.DestroyImmediate(go);
                HeadBorderData.CurrentHeadBorderChangedEvent -= onChanged;
                Messenger<GameMsgType[], Callback>.RemoveListener("MSGWAIT_START", onWait);
                HeadBorderData.ClearData();
            }
        }
    }
}
