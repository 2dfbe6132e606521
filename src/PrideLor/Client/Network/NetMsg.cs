/*
 * Network message contracts: a handler delegate, decode-only types, and messages that encode and
 * decode, each returning a bool.
 */
using UnityEngine;

namespace PrideLor.Client.Network
{
    public delegate void NetMsgProcessor(GameMsgBase Msg);
    public interface IDoDecode
    {
        void doDecode(NetReadBuffer DataIn);
    }
    public interface INetWorkMessage
    {
        bool decodeMessage(NetReadBuffer DataIn);
        bool encodeMessage(NetWriteBuffer DataOut);
    }
}
