/*
 * Holds one handbook record with its like, dislike and collect counts, decoded as four uints.
 */
using System;

namespace PrideLor.Client.Network.Handbook
{
    public class CHandbookMsgInfo 
    {
        public UInt32 mHandbookID;
        public int mLikeAmount;
        public int mDislikeAmount;
        public int mCollectAmount;
	
	    public CHandbookMsgInfo()
	    {
		    mHandbookID = 0;
		    mLikeAmount = 0;
		    mDislikeAmount = 0;
		    mCollectAmount = 0;
	    }

        public void doDecode(NetReadBuffer DataIn)
	    {
            mHandbookID = DataIn.GetUInt();
            // Each count is read as a uint and cast to int. In the default unchecked context,
            // values above int.MaxValue turn negative; for example, 4294967295 becomes -1.
            mLikeAmount = (int)DataIn.GetUInt();
            mDislikeAmount = (int)DataIn.GetUInt();
            mCollectAmount = (int)DataIn.GetUInt();
	    }
}
}
