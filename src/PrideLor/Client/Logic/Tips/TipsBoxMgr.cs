/*
 * Queues message boxes in one static FIFO and shows only its head. Each Show overload packs its
 * text and callbacks into a TipsBoxInfo and hands it to AddBox, which logs it, enqueues it and
 * shows the head again through TipsBoxControl. When the player answers, AnswerBox removes the
 * head, shows the new head (null if none is left) and only then runs the chosen callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Logic.Tips
{
    /// <summary>
    /// The message boxes: an OK box or a yes/no box with a callback (and its data) for each
    /// button. Boxes wait in turn; the box on screen (TipsBoxControl) is the first, and answering it
    /// runs its callback and brings up the next.
    /// </summary>
    public class TipsBoxMgr
    {
        /// <summary>
        /// One queued box: an OK box keeps m_bYesNo false and fills only yes fields, and each
        /// overload sets either the no-data callbacks or the with-data callbacks with their
        /// objects, never both kinds.
        /// </summary>
        internal class TipsBoxInfo
        {
            public bool m_bYesNo;
            public string m_strContent;
            /// <summary>
            /// Null when the caller gave no yes text.
            /// </summary>
            public string m_strYesText;
            public CallBKNoData m_YesNoData;
            public CallBKWithData m_YesWithData;
            public object m_YesData;
            public CallBKNoData m_NoNoData;
            public CallBKWithData m_NoWithData;
            public object m_NoData;
        }

        /// <summary>
        /// The head is the box on screen; boxes added while one is open wait behind it in arrival
        /// order.
        /// </summary>
        private static Queue<TipsBoxInfo> s_Boxes = new Queue<TipsBoxInfo>();

        /// <summary>
        /// Null on an empty queue, so TipsBoxControl is handed null once the last box is answered.
        /// </summary>
        internal static TipsBoxInfo CurrentBox
        {
            get { return s_Boxes.Count > 0 ? s_Boxes.Peek() : null; }
        }

        private static void AddBox(TipsBoxInfo info)
        {
            Debug.Log((info.m_bYesNo ? "TipsBox (yes/no): " : "TipsBox: ") + info.m_strContent);
            s_Boxes.Enqueue(info);
            // Passes the head rather than the new box, so a box added while another is open does
            // not replace it; on an empty queue the head is the new box.
            TipsBoxControl.ShowBox(CurrentBox);
        }

        /// <summary>
        /// Answers the box on screen: its yes (or OK) or no callback runs after the box is taken
        /// away, so the callback may open another box.
        /// </summary>
        internal static void AnswerBox(bool bYes)
        {
            // With nothing queued the answer does nothing.
            if (s_Boxes.Count == 0)
            {
                return;
            }
            // Dequeue comes before the callbacks, so a box a callback opens lands behind the
            // waiting ones; e.g. with A and B queued, answering A shows B, and a box C opened by
            // A's callback waits behind B.
            TipsBoxInfo info = s_Boxes.Dequeue();
            TipsBoxControl.ShowBox(CurrentBox);
            // An OK box has null no fields, so answering it with false runs nothing.
            if (bYes)
            {
                if (info.m_YesNoData != null)
                {
                    info.m_YesNoData();
                }
                if (info.m_YesWithData != null)
                {
                    info.m_YesWithData(info.m_YesData);
                }
            }
            else
            {
                if (info.m_NoNoData != null)
                {
                    info.m_NoNoData();
                }
                if (info.m_NoWithData != null)
                {
                    info.m_NoWithData(info.m_NoData);
                }
            }
        }

        #region OK box

        public static void ShowOKTipsBox(string content)
        {
            // The cast makes the call pick the no-data overload.
            ShowOKTipsBox(content, (CallBKNoData)null);
        }

        public static void ShowOKTipsBox(string content, CallBKNoData callBK)
        {
            AddBox(new TipsBoxInfo { m_strContent = content, m_YesNoData = callBK });
        }

        public static void ShowOKTipsBox(string content, CallBKWithData callBK, object data)
        {
            AddBox(new TipsBoxInfo { m_strContent = content, m_YesWithData = callBK, m_YesData = data });
        }
        #endregion

        #region Yes/no box

        public static void ShowYesNoTipsBox(string content)
        {
            // The casts are needed: bare nulls would match both the string/no-data and the
            // with-data overloads.
            ShowYesNoTipsBox(content, null, (CallBKNoData)null, (CallBKNoData)null);
        }

        public static void ShowYesNoTipsBox(string content, CallBKNoData yesCallBK)
        {
            ShowYesNoTipsBox(content, null, yesCallBK, (CallBKNoData)null);
        }

        public static void ShowYesNoTipsBox(string content, CallBKNoData yesCallBK, CallBKNoData noCallBK)
        {
            ShowYesNoTipsBox(content, null, yesCallBK, noCallBK);
        }

        public static void ShowYesNoTipsBox(string content, string yesText, CallBKNoData yesCallBK)
        {
            ShowYesNoTipsBox(content, yesText, yesCallBK, (CallBKNoData)null);
        }

        public static void ShowYesNoTipsBox(string content, string yesText, CallBKNoData yesCallBK, CallBKNoData noCallBK)
        {
            AddBox(new TipsBoxInfo { m_bYesNo = true, m_strContent = content, m_strYesText = yesText, m_YesNoData = yesCallBK, m_NoNoData = noCallBK });
        }

        public static void ShowYesNoTipsBox(string content, CallBKWithData yesCallBK, object yesData)
        {
            ShowYesNoTipsBox(content, null, yesCallBK, yesData, null, null);
        }

        public static void ShowYesNoTipsBox(string content, CallBKWithData yesCallBK, object yesData, CallBKWithData noCallBK, object noData = null)
        {
            ShowYesNoTipsBox(content, null, yesCallBK, yesData, noCallBK, noData);
        }

        public static void ShowYesNoTipsBox(string content, string yesText, CallBKWithData yesCallBK, object yesData)
        {
            ShowYesNoTipsBox(content, yesText, yesCallBK, yesData, null, null);
        }

        public static void ShowYesNoTipsBox(string content, string yesText, CallBKWithData yesCallBK, object yesData, CallBKWithData noCallBK, object noData)
        {
            AddBox(new TipsBoxInfo { m_bYesNo = true, m_strContent = content, m_strYesText = yesText, m_YesWithData = yesCallBK, m_YesData = yesData, m_NoWithData = noCallBK, m_NoData = noData });
        }
        #endregion
    }
}
