/*
 * Implements two rhythm-input operators. One reports its step done when its single ball element is
 * pressed to completion. The other needs a press on its first ball followed by a drag across line
 * end points in index order. Both prefer Ani over Ani_HB and Sound over Sound_HB, and both play
 * success or failure effects at element positions on Finish. When HasGuide is set, a pointing hand
 * is shown on the first ball and hidden once the step is done.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;

public class TranditionalSingleOp : TranditionalOperator
{
	private TranditionalElement mOpElem;
	
	private Vector3 ballHandleLocalPosition = new Vector3 (90f, -80f, -4f);
	
	public TranditionalElement OpElement {
		get { return mOpElem; }
		set { 
			mOpElem = value;
			if (mOpElem != null) {
				// A single-element operator always places its element at index 0 and makes itself
				// the element's owner.
				mOpElem.ElementIndex = 0;
				mOpElem.ElementOp = this;	
			}
		}
	}

	public override void Enable ()
	{
		mOpElem.Enable ();
		TranditionalBall ballElem = (TranditionalBall)mOpElem;
		if (HasGuide) {
			ballElem.Handle.transform.localPosition = ballHandleLocalPosition;
			ballElem.Handle.gameObject.SetActive (true);
			UISpriteAnimation spriteAni = ballElem.Handle.GetComponent<UISpriteAnimation> ();
			// For the single ball, the guide's sprite animation plays in place; the multi-element
			// guide instead disables the animation and moves the hand.
			spriteAni.enabled = true;
			ballElem.Handle.transform.parent.localPosition = Vector3.zero;
		}
	}
	
	public override void Prepare ()
	{
		mOpElem.Begin();
	}

	public override void Finish (BeatResultRank rank) 
	{
		TranditionalBall ball = mOpElem as TranditionalBall;
		if (HasGuide) {
			ball.Handle.gameObject.SetActive (false);
		}
		mOpElem.End (rank);
		if (rank == BeatResultRank.Miss) {
			if (Ani != null)
				Ani.PlayEndFailure (ball.transform.position);
			else if (Ani_HB != null)
				Ani_HB.PlayEndFailure (ball.transform.position);
		} else {
			if (Ani != null)
				Ani.PlayEndSuccess (ball.transform.position);
			else if (Ani_HB != null)
				Ani_HB.PlayEndSuccess (ball.transform.position);
		}
	}
	
	public override void OnElementPress (TranditionalElement e, bool bPress)
	{
		if (bPress) {
			TranditionalBall elem = e as TranditionalBall;
			if (Sound != null)
				Sound.OnBallHit ();
			else if (Sound_HB != null)
				Sound_HB.OnBallHit ();
			// A press counts as the finished step only once the ball reports IsComplete.
			if (elem.IsComplete) {
				if (HasGuide) {
					elem.Handle.gameObject.SetActive (false);
				}
				if (Ani != null)
					Ani.OpStepOver (OpStep);
				else if (Ani_HB != null)
					Ani_HB.OpStepOver (OpStep);
			}
		}
	}
}

public class TranditionalMultiOp : TranditionalOperator
{
	private List<TranditionalElement> mOpElements = new List<TranditionalElement>();
	/// <summary>
	/// A value of -1 means no gesture has started; otherwise it is the index of the last element
	/// reached, and Count - 1 means the whole chain is done.
	/// </summary>
	private int mElemStep = -1;
	
	private float m_fTime = 0;
	private Vector3 m_Src = new Vector3 (0, 0, 0);
	/// <summary>
	/// End point of the guide's slide, recomputed in Enable as the line's end position in the
	/// ball's local space.
	/// </summary>
	private Vector3 m_des = new Vector3 (1, 1, 1);

	private Vector3 lineHandleLocalPosition = new Vector3 (40f, -25f, -4f);

	private void OpFailure ()
	{
		Reset ();
		mElemStep = -1;
	}

	public override void Enable ()
	{
		foreach (TranditionalElement elem in mOpElements) {
			elem.Enable ();
		}
		m_fTime = 0;
		if (HasGuide) {
			// Guide setup assumes element 0 is a ball and element 1 is a line; the casts throw
			// otherwise.
			TranditionalBall ballElem = (TranditionalBall)mOpElements [0];
			ballElem.Handle.transform.localPosition = lineHandleLocalPosition;
			ballElem.Handle.gameObject.SetActive (true);
			UISpriteAnimation spriteAni = ballElem.Handle.GetComponent<UISpriteAnimation> ();
			spriteAni.enabled = false;
			TranditionalLine lineElem = (TranditionalLine)mOpElements [1];
			m_des = ballElem.transform.InverseTransformPoint (lineElem.EndPosition.position);
		}
	}

	public override void OnUpdate ()
	{
		if (HasGuide) {
			TranditionalBall ballElem = (TranditionalBall)mOpElements [0];
			m_fTime += Time.deltaTime;
			// The guide loops every 0.8 s: sprite frames change during the first 0.24 s, then the
			// hand slides with t = (time - 0.16) / 0.3. For example, 0.24 s gives t ≈ 0.27 and
			// 0.46 s gives t = 1; Vector3.Lerp clamps t, so the hand rests at the end point until
			// the loop restarts.
			if (m_fTime >= 0.8f) {
				m_fTime = 0;
			} else {
				if (m_fTime > 0.24f) {
					TweenMoveto ((m_fTime - 0.16f) / 0.3f, m_Src, m_des);
				} else if (m_fTime > 0.18f) {
					ballElem.Handle.spriteName = "shouzhi0001";
				} else if (m_fTime > 0.1f) {
					ballElem.Handle.spriteName = "shouzhi0001";
				} else if (m_fTime > 0.04f) {
					ballElem.Handle.spriteName = "shouzhi0000";
				} else {
					ballElem.Handle.spriteName = "shouzhi";
					ballElem.Handle.transform.parent.localPosition = m_Src;
				}
			}
		}
	}
	
	private void TweenMoveto (float time, Vector3 src, Vector3 des)
	{
		TranditionalBall ballElem = (TranditionalBall)mOpElements [0];
		ballElem.Handle.transform.parent.localPosition = Vector3.Lerp (src, des, time);
	}	

	public void Reset ()
	{
		foreach (TranditionalElement elem in mOpElements) {
			elem.Reset ();
		}
	}
	
	public override void Prepare ()
	{
		foreach (TranditionalElement elem in mOpElements) {
			elem.Begin ();
		}
	}
	
	public override void Finish (BeatResultRank rank)
	{
		foreach (TranditionalElement elem in mOpElements) {
			elem.End (rank);
		}
		
		TranditionalBall ball = (TranditionalBall)mOpElements [0];
		if (HasGuide) {
			ball.Handle.gameObject.SetActive (false);
		}
		TranditionalLine line = (TranditionalLine)mOpElements [1];
		if (rank == BeatResultRank.Miss) {
			if (Ani != null) {
				Ani.PlayEndFailure (ball.transform.position);
				Ani.PlayEndFailure (line.EndPosition.position);
			} else {
				if (Ani_HB != null) {
					Ani_HB.PlayEndFailure (ball.transform.position);
					Ani_HB.PlayEndFailure (line.EndPosition.position);
				}
			}
		} else {
			if (Ani != null) {
				Ani.PlayEndSuccess (ball.transform.position);
				Ani.PlayEndSuccess (line.EndPosition.position);
			} else if (Ani_HB != null) {
				Ani_HB.PlayEndSuccess (ball.transform.position);
				Ani_HB.PlayEndSuccess (line.EndPosition.position);
			}
		}
	}

	public override void OnElementPress (TranditionalElement e, bool bPress)
	{
		if (bPress) {
			// Only a press on the first element, which must be a ball, starts the gesture.
			if (mElemStep == -1 && e == mOpElements [0] && e.Type == ElementType.BallElem)
				mElemStep = 0;
		} else if (mElemStep >= 0 && mElemStep != mOpElements.Count - 1) {
			OpFailure ();
		}
	}

	public override void OnElementDrag ()
	{
		if (mElemStep >= 0 && mElemStep < mOpElements.Count - 1) {
			GameObject go = UICamera.currentTouch.current;
			if (go != null) {		
				// Touching the line body or the ball keeps the gesture alive without advancing it.
				if (go.name == "LineBody" || go.name == "Ball") {
					Vector3 pos = new Vector3 (UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y, 0);
					pos = UICamera.currentCamera.ScreenToWorldPoint (pos);
					return;
				} else if (go.name == "LineEndPoint") {
					TranditionalElement elem = go.transform.parent.GetComponent<TranditionalElement> ();
					if (elem != null) {
						if (mElemStep < elem.ElementIndex) {
							for (int elemIndex = mElemStep + 1; elemIndex <= elem.ElementIndex; ++elemIndex) {
								TranditionalLine line = mOpElements [elemIndex] as TranditionalLine;
								if (line != null) {
									line.Accomplish ();
								}
							}
							mElemStep = elem.ElementIndex;
						}
						
						if (mElemStep == mOpElements.Count - 1) {
							if (HasGuide) {
								TranditionalBall ball = (TranditionalBall)mOpElements [0];
								ball.Handle.gameObject.SetActive (false);
							}
							if (Ani != null)
								Ani.OpStepOver (OpStep);
							else if (Ani_HB)
								Ani_HB.OpStepOver (OpStep);
						}
						
						return;
					}
				}
			}
			
			// Dragging over any other object, or over nothing, fails the gesture.
			OpFailure ();
		}
	}
	
	public void AddElement (TranditionalElement elem)
	{
		// Indices follow insertion order, so the ball must be added first and the line second for
		// the guide and drag logic to work.
		elem.ElementIndex = mOpElements.Count;
		elem.ElementOp = this;
		mOpElements.Add (elem);
	}
}
