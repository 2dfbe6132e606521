/*
 * Builds and runs a slider with several segments. PrepareGameObject turns a list of 2D points into
 * a chain of point objects joined by stretched link sprites, queued in path order. ReInitOsuOp
 * then plays a spread animation in which SpreadBall grows each link in turn, from the first point
 * toward the tail. Once the player presses, or the duration passes with no press, MoveBall shrinks
 * the front link each frame while the head ball travels along it. Each finished segment is scored
 * by how far the dragged touch object stayed from the head. A miss on any segment, or no press in
 * time, grays everything through FailAndGray and stops scoring, while the ball keeps running to
 * the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;

public class CSuperOsuBrokenSliderMono : CSuperOsuOpBaseMono
{
    /// <summary>
    /// Holds what the spread animation needs for one segment: the full scaled length (gap plus
    /// m_AddLinkLength), the end position, the link transform and the transforms at its two ends,
    /// which SpreadBall uses as Lerp endpoints.
    /// </summary>
    class OsuLink
    {
        public float m_Length;
        public Vector3 m_Pos;
        public Transform m_Trans;
        public Transform m_PrePoint;
        public Transform m_NextPoint;

        /// <summary>
        /// Sets only the x scale, which is the link's drawn length; PlayBeginAni passes
        /// m_AddLinkLength so every link starts at its minimum.
        /// </summary>
        public void Init( float initLength )
        {
            Vector3 nScale = m_Trans.localScale;
            nScale.x = initLength;
            m_Trans.localScale = nScale;
        }
    }

    [SerializeField]
    private Transform m_Head;
    [SerializeField]
    private GameObject m_Tail;
    [SerializeField]
    private GameObject m_LinkPrefab;
    [SerializeField]
    private GameObject m_LinkPointPrefab;
    [SerializeField]
    private Transform m_TouchGo;
    [SerializeField]
    private UISprite m_SpriteHead;
    [SerializeField]
    private UISprite m_SpriteTail;
    [SerializeField]
    private GameObject m_EffectPoint;
    [SerializeField]
    private GameObject m_EffectLastPoint;
    [SerializeField]
    private GameObject m_EffectTail;

    /// <summary>
    /// Set by a press and cleared only by ReInitOsuOp, so it keeps OnUpdate from failing a slider
    /// that was pressed before Duration.
    /// </summary>
    private bool m_bPress = false;

    private Transform m_CurLink;
    private Transform m_CurLinkPoint;

    /// <summary>
    /// Links and their end points in path order; the front of each queue is the segment the ball is
    /// on, and MoveBall dequeues both together when it finishes a segment.
    /// </summary>
    private Queue<GameObject> m_LinkQueue = new Queue<GameObject>();
    private Queue<GameObject> m_LinkPointQueue = new Queue<GameObject>();

    /// <summary>
    /// Last sampled touch-to-head distance, overwritten with the segment average in CalcSliderRank.
    /// </summary>
    private float m_Distance;
    /// <summary>
    /// Start of the current segment in local space; zero at first, matching the origin
    /// PrepareGameObject measures the first link from, then set to each passed point.
    /// </summary>
    private Vector3 m_PreLinkPointPos = Vector3.zero;

    private bool m_InBeginAni = false;
    /// <summary>
    /// A separate copy of the link and point order for the spread animation, drained by SpreadBall
    /// independently of m_LinkQueue and m_LinkPointQueue.
    /// </summary>
    private Queue<OsuLink> m_SpreadLinkQueue = new Queue<OsuLink>();
    private OsuLink m_CurSpreadLink;
    private Queue<GameObject> m_SpreadLinkPointQueue = new Queue<GameObject>();
    private float m_SpreadSpeed;

    private bool m_PlayRing;

    private float m_SpreadTime;

    /// <summary>
    /// Counts SetDir calls; the drag grace period applies only while this equals 1.
    /// </summary>
    private float m_MoveRound = 0;

    #region 拖拽震动问题
    /// <summary>
    /// 因为小球优先移动，这时玩家很可能想要拖拽小球
    /// 特别是刚出跑第一个球的时候，如果是小跑的话，不给予容错机制
    /// 此时小球和TouchGo是分离的。他们的移动是同量级的。
    /// 这时如果动了，但距离还是比以前要好的。就会导致抖动的问题
    /// 所以这段时间就人为的指定Touch跟随ball移动的时间。使之不第一时间脱离
    /// </summary>
    private float m_IngoreDragTime = 0;
    private Vector3 m_RootScale = Vector3.zero;
    private Vector3 m_CurDir = Vector3.zero;

    private Vector3 m_CurLinkScale = Vector3.one;
    private Vector3 m_TouchGoPos = Vector3.zero;

    /// <summary>
    /// Extra length added to every link and the lower clamp for both animations; MoveBall treats a
    /// link shrunk to this value as passed.
    /// </summary>
    private float m_AddLinkLength = 25.0f;
    /// <summary>
    /// Default only; PrepareGameObject replaces it with the summed gaps divided by moveTime.
    /// </summary>
    private float m_MoveSpeed = 350;

    private float m_UIRootScale = 1;

    private bool m_IngoreDrag = false;
	#endregion

    private bool m_bStartMoveBall = false;

    private bool m_bHasFail = false;
    private bool m_bHasRelease = false;

    /// <summary>
    /// Starts at float.MaxValue so the ring, end and guide checks in OnUpdate stay off until
    /// ReInitOsuOp supplies the real offset.
    /// </summary>
    private float m_OffsetTime = float.MaxValue;

    private bool m_HasDrag = false;
    /// <summary>
    /// Touch-to-head distances sampled during the current segment; SetDir clears it so each segment
    /// is ranked on its own samples.
    /// </summary>
    private List<float> m_DragDistanceList = new List<float>();

    /// <summary>
    /// Needs PrepareGameObject to have filled the spread queues first, since PlayBeginAni peeks the
    /// first link.
    /// </summary>
    public override void ReInitOsuOp(bool HasGuide, float foffset)
    {
        base.ReInitOsuOp(HasGuide, foffset);
        m_Ring.OnReset();
        m_OffsetTime = foffset;
        // Lowers Factor by the spread time, giving the spread animation that long before the
        // offset and Duration checks in OnUpdate are reached.
        Factor -= m_SpreadTime;
        gameObject.SetActive(true);
        m_bPress = false;
        m_bStartMoveBall = false;
        m_EffectPoint.SetActive(false);
        m_EffectLastPoint.SetActive(false);
        m_EffectTail.SetActive(false);
        m_PlayRing = false;

        m_bHasRelease = false;
        PlayBeginAni();
    }

    public override void OnUpdate()
    {
        // Spreading runs regardless of Factor, so it can start before m_OffsetTime.
        if (m_InBeginAni)
        {
            SpreadBall(m_SpreadSpeed * Time.deltaTime);
        }
        if (Factor >= m_OffsetTime)
        {
            // Starts the ring once per init, from the current Factor.
            if (!m_PlayRing)
            {
                m_Ring.Play(Factor);
                m_PlayRing = true;
            }
            //monitor end
            if (Factor >= Duration && !m_bPress && !IsEnd)
            {
                // An unpressed slider at Duration still gets a direction and sends the ball along
                // the path, then fails at once, so the grayed ball plays out the rest of the path.
                SetDir();
                m_bStartMoveBall = true;
                FailAndGray();
            }

            if (HasGuide)
            {
                if (!BeginGuide && Factor >= GuideBeginTime)
                {
                    BeginGuide = true;
                    if (m_Guide != null)
                    {
                        m_Guide.BeginGuide();
                    }
                }
            }            

            // all fail and all object is end effect, disapear
            if ( m_bHasFail && m_LinkPointQueue.Count == 0 )
            {
                m_MatchAni.ReleaseOperator( this.gameObject );
                this.gameObject.SetActive( false );
            }
        }

        // Sits outside the offset check, so a ball that is already moving keeps moving whatever
        // Factor is.
        if (m_bStartMoveBall)
        {
            MoveBall(m_MoveSpeed * Time.deltaTime);
        }
    }

    /// <summary>
    /// Each point i gets a point object (the existing m_Tail for the last one, a new UI-layer
    /// instance otherwise) and a link from the previous point, scaled to the gap plus
    /// m_AddLinkLength, placed at point i and turned to face along the gap. The first link is
    /// measured from the local origin and spreads from m_TouchGo. If there are no points, or
    /// sAvaiableRect has a zero side, it returns early and leaves the queues empty.
    /// </summary>
    public void PrepareGameObject(List<Vector2> vec , float uiRootScale, float moveTime , float spreadTime)
    {
        m_UIRootScale = uiRootScale;
        m_RootScale = PrideLor.Client.Common.CommonFunc.GetRootScale(this.gameObject);
        m_SpreadTime = spreadTime;
        int countNum = vec.Count;
        if( countNum == 0 )
        {
            Debug.LogError("COsuBrokenSliderMono can not less one note");
            return;
        }

        if (CSuperOsuMatch.sAvaiableRect.width == 0 || CSuperOsuMatch.sAvaiableRect.height == 0)
        {
            Debug.LogError("CSuperOsuMatch.sAvaiableRect.width or CSuperOsuMatch.sAvaiableRect.height is zero!");
            return ;
        }
       
        Vector3 prePointPos = Vector3.zero;
        Vector3 linkScale = Vector3.zero;
        Vector3 pos = Vector3.zero;

        Transform prePoint = m_TouchGo.transform;
        float sumLength = 0.0f;
        for (int i = 0; i < countNum; ++i )
        {
            GameObject point = null;
            if (i == countNum - 1)//last point point
            {
                point = m_Tail;
            }
            else
            {
                point = GameObject.Instantiate(m_LinkPointPrefab, m_LinkPointPrefab.transform.position, m_LinkPointPrefab.transform.rotation) as GameObject;
                PrideLor.Client.Common.CommonFunc.SetLayer(point, PrideLor.Client.Common.GameLayer.UI ,true, PrideLor.Client.Common.GameLayer.NONE);
                point.transform.parent = this.transform;          
            }


            point.transform.localPosition = GetReseptPos(vec[i], m_RootScale);
            m_LinkPointQueue.Enqueue(point);
            m_SpreadLinkPointQueue.Enqueue(point);
            OsuLink nLink = new OsuLink();         
            pos = GetReseptPos(vec[i], m_RootScale);

            float nDis = Vector3.Distance(pos, prePointPos);
            GameObject link = GameObject.Instantiate(m_LinkPrefab, m_LinkPrefab.transform.position, m_LinkPrefab.transform.rotation) as GameObject;
            PrideLor.Client.Common.CommonFunc.SetLayer(link, PrideLor.Client.Common.GameLayer.UI, true, PrideLor.Client.Common.GameLayer.NONE);
            link.transform.parent = this.transform;
           
            linkScale = link.transform.localScale;
            linkScale.x = nDis + m_AddLinkLength;
            link.transform.localScale = linkScale;
            link.transform.localPosition = pos;

            Vector3 dir = new Vector3(pos.x - prePointPos.x, pos.y - prePointPos.y, 0f);
         
            // FromToRotation from the x axis makes the link's x scale lie along the gap; any y
            // angle in the resulting Euler angles is moved to z so the link turns only in the
            // screen plane.
            link.transform.localRotation = Quaternion.FromToRotation(Vector3.right, dir);
            Vector3 nRota = link.transform.localEulerAngles;
            if ( nRota.y != 0 )
            {
                nRota.z = nRota.y;
                nRota.y = 0;
            }
            link.transform.localEulerAngles = nRota;

            // m_Length includes m_AddLinkLength, so the spread grows each link by exactly its gap.
            nLink.m_Length = linkScale.x;
            nLink.m_Pos = pos;
            nLink.m_Trans = link.transform;
            nLink.m_PrePoint = prePoint;
            nLink.m_NextPoint = point.transform;

            prePointPos = pos;
            
            m_LinkQueue.Enqueue(link);
            m_SpreadLinkQueue.Enqueue(nLink);
            prePoint = point.transform;            
            // Only the gaps are summed, without m_AddLinkLength, matching how far the links grow
            // in SpreadBall and shrink in MoveBall.
            sumLength += nDis;
        }       
        
        // Example: gaps of 100 and 60 give sumLength 160; with spreadTime 2 the spread speed is
        // 160 / 1.8 ≈ 88.9 per second, so spreading ends near 90% of spreadTime, and a moveTime of
        // 0.5 gives a move speed of 320.
        m_SpreadSpeed = sumLength / (spreadTime * 0.9f);
        m_MoveSpeed = sumLength / moveTime;        
    }  

    /// <summary>
    /// Scales a point from sAvaiableRect units into local space and divides out the root scale:
    /// with width 400 and rootScale.x 1, x = 100 becomes 100 × 800 / 400 = 200. A zero-sized rect
    /// gives zero.
    /// </summary>
    Vector3 GetReseptPos(Vector2 pos , Vector3 rootScale )
    {
        Vector3 tempPos = Vector3.zero;
        if (CSuperOsuMatch.sAvaiableRect.width != 0 && CSuperOsuMatch.sAvaiableRect.height != 0)
        {
            tempPos.x = pos.x * (800f / (CSuperOsuMatch.sAvaiableRect.width * rootScale.x));
            tempPos.y = pos.y * (480f / (CSuperOsuMatch.sAvaiableRect.height * rootScale.y));
        }
        return tempPos;
    }

    /// <summary>
    /// Collapses every link to m_AddLinkLength and hides all links and points, then shows only the
    /// first link; the spread queue must not be empty, because Queue.Peek throws on an empty queue.
    /// </summary>
    void PlayBeginAni()
    {
        foreach (OsuLink nLink in m_SpreadLinkQueue)
        {
            nLink.Init(m_AddLinkLength);
            nLink.m_Trans.gameObject.SetActive(false);
        }
        foreach (GameObject nPoint in m_SpreadLinkPointQueue)
        {
            nPoint.SetActive(false);
        }
    
        m_InBeginAni = true;
        m_CurSpreadLink = m_SpreadLinkQueue.Peek();
        m_CurSpreadLink.m_Trans.gameObject.SetActive(true);
    }

    /// <summary>
    /// Grows the front spread link by delta, clamped between m_AddLinkLength and its full length,
    /// and places it in proportion between its start and end point: a link of length 125 at scale
    /// 50 sits 40% of the way along. A finished link is dequeued with its end point, which then
    /// appears; delta left over is not carried into the next link.
    /// </summary>
    void SpreadBall(float delta)
    {
        if (m_SpreadLinkQueue.Count == 0)
        {
            return;
        }
        m_CurLinkScale = m_CurSpreadLink.m_Trans.localScale;
        m_CurLinkScale.x = m_CurLinkScale.x + delta;
        m_CurLinkScale.x = Mathf.Clamp(m_CurLinkScale.x, m_AddLinkLength, m_CurSpreadLink.m_Length);

        m_CurSpreadLink.m_Trans.localScale = m_CurLinkScale;
        //link position is mid , need calc
        m_CurSpreadLink.m_Trans.localPosition = Vector3.Lerp(m_CurSpreadLink.m_PrePoint.localPosition, m_CurSpreadLink.m_NextPoint.localPosition, m_CurLinkScale.x / m_CurSpreadLink.m_Length);

        // Clamping makes the scale land exactly on m_Length, so this test passes on the frame the
        // link is complete.
        if (Mathf.Approximately(m_CurLinkScale.x, m_CurSpreadLink.m_Length))
        { 
            m_SpreadLinkQueue.Dequeue();
            GameObject passPoint = m_SpreadLinkPointQueue.Dequeue();            
            passPoint.SetActive(true);
            passPoint = null;
          
            //end
            if (m_SpreadLinkQueue.Count == 0)
            {
                m_InBeginAni = false;
            }
            else
            {
                m_CurSpreadLink = m_SpreadLinkQueue.Peek();
                m_CurSpreadLink.m_Trans.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Aims the ball at the front point from the last passed point and starts a new scoring round
    /// with no drag samples; does nothing once the path is used up.
    /// </summary>
    void SetDir()
    {
        if (m_LinkQueue.Count == 0)
        {
            return;
        }
        m_CurLink = m_LinkQueue.Peek().transform;
        m_CurLinkPoint = m_LinkPointQueue.Peek().transform;
        m_CurDir = m_CurLinkPoint.localPosition - m_PreLinkPointPos;
        m_CurDir = m_CurDir.normalized;
        m_MoveRound += 1;

        m_DragDistanceList.Clear();
        m_HasDrag = false;
    }    

    /// <summary>
    /// Ignored while spreading. A press starts the ball along the first segment. A release after
    /// the ball has started only stops further drag sampling and does not end the slider.
    /// </summary>
    public void OnPress(bool isPress)
    {
        if (m_InBeginAni)
        {
            return;
        }
        if (!IsEnd)
        {
            if (isPress)//press begin
            {
                SetDir();

                m_bPress = true;
                m_bStartMoveBall = true;
                
                m_EffectTail.SetActive(true);
                m_Ring.gameObject.SetActive(false);

                //计算时间
                float distance = Vector3.Distance(m_CurLinkPoint.localPosition, m_PreLinkPointPos);
                // The grace period lasts as long as the ball takes to cover half the segment: a
                // 200-unit segment at speed 400 gives 100 / 400 = 0.25 s after the press.
                distance *= 0.5f;
                m_IngoreDragTime = Factor + distance / m_MoveSpeed;
            }
            else
            {
                if (m_bStartMoveBall)
                {
                    m_bHasRelease = true;
                }                
            }
        }
    }

    public void OnDrag(Vector2 delta)
    {
        //拖动
        if (!IsEnd)
        {
            OnDragBall(delta);
        }
    }

    /// <summary>
    /// Shrinks the front link by delta and moves the head the same distance along m_CurDir, divided
    /// by rootScale.x. While scoring is still open, it samples the touch-to-head distance each
    /// frame.
    /// </summary>
    void MoveBall(float delta)
    {
        if (m_LinkQueue.Count == 0)
        {
            return;
        }
        m_CurLinkScale = m_CurLink.localScale;
        m_CurLinkScale.x = m_CurLinkScale.x - delta;
        m_CurLinkScale.x = Mathf.Clamp(m_CurLinkScale.x, m_AddLinkLength, float.MaxValue);
        m_CurLink.localScale = m_CurLinkScale;

        m_Head.Translate( (m_CurDir * delta) / m_RootScale.x, Space.Self );

        if ( !IsEnd )
        {
            m_IngoreDrag = false;
            m_Distance = Vector3.Distance(m_TouchGo.localPosition, m_Head.localPosition );

            //在第一个位置的时候，时间比较短的时候，判定是否忽略拖曳
            if (m_MoveRound == 1 && Factor <= m_IngoreDragTime) 
            {
                m_IngoreDrag = true;
            }

            // Samples are skipped during the grace window, and for the rest of the path once the
            // press is released.
            if (!m_IngoreDrag && !m_bHasRelease)
            {
                m_DragDistanceList.Add(m_Distance);
            }
        }

        // The link has reached its floor, so the segment is done: it is scored, hidden and
        // dequeued with its end point, and SetDir aims at the next point.
        if (Mathf.Approximately(m_CurLinkScale.x, m_AddLinkLength))
        {
            if (!IsEnd)
            {
                OnCalcResult();
            }
            m_CurLink.gameObject.SetActive( false );
            m_PreLinkPointPos = m_CurLinkPoint.localPosition;
            m_LinkQueue.Dequeue();
            GameObject passPoint = m_LinkPointQueue.Dequeue();
            

            passPoint.SetActive(false);
            passPoint = null;
            SetDir();
        }

        //all effect end
        if (m_LinkQueue.Count == 0)
        {     
            m_Head.gameObject.SetActive(false);    
            m_TouchGo.gameObject.SetActive(false);    
            m_bStartMoveBall = false;
        }
    }

    /// <summary>
    /// Any rank other than Miss replays the point effect at the reached point and reports the
    /// segment, flagged as last when it is the only link left; a Miss fails the whole slider.
    /// </summary>
    void OnCalcResult()
    {
        BeatResultRank mResult = CalcSliderRank();
        if( m_MatchAni != null )
        {
            if (mResult != BeatResultRank.Miss )
            {
                // Turning the effect off and then on restarts it for this point.
                m_EffectLastPoint.SetActive(false);
                m_EffectLastPoint.SetActive(true);
                m_EffectPoint.SetActive(false);
                m_Ring.gameObject.SetActive(false);
                m_EffectLastPoint.transform.localPosition = m_CurLinkPoint.localPosition;
                m_MatchAni.OnOperatorEnd(m_CurLink.gameObject, Operator, mResult , m_LinkQueue.Count == 1 );
            }
            else//there has failed ca be judge, so do miss
            {
                FailAndGray();    
            }
        }       
    }   

    /// <summary>
    /// Moves the touch object by the drag delta scaled by m_UIRootScale and marks the current round
    /// as dragged.
    /// </summary>
    private void OnDragBall(Vector2 delta)
    {
        m_HasDrag = true;
        m_TouchGoPos = m_TouchGo.localPosition;
        m_TouchGoPos.x += delta.x * m_UIRootScale;
        m_TouchGoPos.y += delta.y * m_UIRootScale;
        
        m_TouchGo.localPosition = m_TouchGoPos;
    }    

    /// <summary>
    /// Averages the segment's samples and divides by 80: an average of 100 gives 1.25, which is
    /// Cool. With no drag the result is Miss. With a drag but no samples the average is 0 / 0,
    /// which is NaN; it fails every comparison and also gives Miss.
    /// </summary>
    BeatResultRank CalcSliderRank()
    {
        BeatResultRank nRes = BeatResultRank.Miss;

        float nAverDis = 0.0f;

        //计算平均距离
        if (m_HasDrag)
        {
            for (int i = 0; i < m_DragDistanceList.Count; ++i)
            {
                nAverDis += m_DragDistanceList[i];
            }
            m_Distance = nAverDis / m_DragDistanceList.Count;

            float nIndex = m_Distance / 80;
            if (nIndex < 1)
            {
                nRes = BeatResultRank.Perfect;
            }
            else if (nIndex < 1.3f)
            {
                nRes = BeatResultRank.Cool;
            }
            else if (nIndex < 1.6f)
            {
                nRes = BeatResultRank.Good;
            }
            else if( nIndex < 2.0f )
            {
                nRes = BeatResultRank.Bad;
            }
        }

        return nRes;
    }    

    /// <summary>
    /// Runs once per init. It reports Miss as the final result, grays every remaining point and
    /// link plus the head and tail sprites, and hides the touch object, ball effect and ring;
    /// passed points and links stay hidden.
    /// </summary>
    void FailAndGray()
    {
        if (IsEnd)
            return;
        IsEnd = true;
        if (m_MatchAni != null)
        {
            m_MatchAni.OnOperatorEnd(this.gameObject, Operator, BeatResultRank.Miss, true);
        }

        foreach (GameObject nLinkPoint in m_LinkPointQueue)
        {
            UISprite nSprite = nLinkPoint.GetComponent<UISprite>();
            if (nSprite != null)
            {
                nSprite.spriteName = "cj_huang_s_hui";
            }
        }

        foreach (GameObject nLink in m_LinkQueue)
        {
            UISprite nSprite = nLink.GetComponent<UISprite>();
            if (nSprite != null)
            {
                nSprite.spriteName = "cj_huang_s_hui";
            }
        }

        m_SpriteHead.spriteName = "cj_huang_hui";
        m_SpriteTail.spriteName = "cj_huang_s_hui";
        m_TouchGo.gameObject.SetActive(false);
        m_BallEffect.SetActive(false);
        m_Ring.gameObject.SetActive(false);
    }
}
