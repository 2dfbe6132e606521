/*
 * Drives a rigidbody character by steering its velocity toward a target velocity each physics
 * step. The movement direction comes from one of three sources: an automatic move toward a point
 * (computed in Update), following another transform, or the base class's movementDirection.
 * FixedUpdate turns that direction into an acceleration force and turns the body toward
 * facingDirection, or toward the movement direction when no facing is set. AutoMove and
 * StopAutoMove set the shared state that Update reads.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]
public class PlayerMovementMotor :MovementMotor {
	public float m_WalkingSpeed = 1.5f; // 走步物理值
	public float m_WalkingSnappyness = 50; // 2D向量物理值
	public float m_TurningSmoothing = .25f; // 转面向量物理值

	public bool m_AutoMove = false;

	private float m_Distance = 0;

	private bool m_bFollowTarget;
	private Transform m_TransTarget;
	
	private float m_fOrgMoveSpeed;

	/// <summary>
	/// Moving means the velocity error exceeds 0.01 in length (squared 0.0001) and a movement
	/// direction was chosen in the last physics step.
	/// </summary>
	public override bool IsMoving {
		get { return m_DeltaVelocity.sqrMagnitude > 0.0001f && mTempMoveDir != Vector3.zero; }
	}

	private Vector3 m_DeltaVelocity = Vector3.zero;
	private Vector3 m_TargetPos = Vector3.zero;
	
	private Vector3 m_AutoMoveDir = Vector3.zero;
	private Vector3 mTempPos = Vector3.zero;
	private Transform mTrans;


	void Awake () {
		mTrans = transform;

		// 在Unity物理的层收集与层的设置里，制定角色互相之间不能碰撞到对方
		// 这样写的好处是回避角色之间发出的一些碰撞，有时候发生的抖动，和pushback等问题
		Physics.IgnoreLayerCollision (0, 0);

		// Stores the inspector speed as the lower limit that ChangeMoveSpeed enforces.
		m_fOrgMoveSpeed = m_WalkingSpeed;
	}

	void Update () {
		if ( m_AutoMove ) {
			// 目标位置的y值取角色当前的高度
			mTempPos = m_TargetPos;
			mTempPos.y = mTrans.position.y;
			//设置到目地的方法
			m_AutoMoveDir = mTempPos - mTrans.position;
			float dis = m_AutoMoveDir.magnitude;
			// 未到达停止距离时继续移动，否则结束自动移动
			if ( dis - m_Distance > float.Epsilon ){
				m_AutoMoveDir /= dis;
			} else{
				m_AutoMove = false;
				m_AutoMoveDir = Vector3.zero;
				if ( onFinished != null )
					onFinished ();
			}
		}
	}

	private Vector3 mTempMoveDir = Vector3.zero;
	private Vector3 mTempFaceDir = Vector3.zero;
	
	void FixedUpdate () {
		mTempMoveDir = Vector3.zero;

		if ( m_AutoMove ) {
			// 自动移动的设置
			mTempMoveDir = m_AutoMoveDir;
			movementDirection = m_AutoMoveDir;
		} else if ( m_bFollowTarget ) {
			// 自动跟随Target
			mTrans.position = m_TransTarget.position;
			mTrans.rotation = m_TransTarget.rotation;
		} else {
			mTempMoveDir = movementDirection;
		}
		
		// Example: speed 1.5, direction (1,0,0) and a resting body give a delta of 1.5; with
		// snappiness 50 that is an acceleration of 75.
		m_DeltaVelocity = (mTempMoveDir * m_WalkingSpeed) - rigidbody.velocity;
		
		if ( rigidbody.useGravity ) {
			// Vertical error is ignored under gravity, so gravity alone sets the fall speed.
			m_DeltaVelocity.y = 0.0f;
		}
		
		rigidbody.AddForce ( m_DeltaVelocity * m_WalkingSnappyness, ForceMode.Acceleration );
		
		mTempFaceDir = facingDirection;
		
		if ( mTempFaceDir == Vector3.zero ) {
			mTempFaceDir = mTempMoveDir;
		}
		
		if ( mTempFaceDir == Vector3.zero ) {
			
			if ( !rigidbody.isKinematic ) {
				rigidbody.angularVelocity = Vector3.zero;
			}
			
		} else {
			
			float ang = AngleAroundAxis ( mTrans.forward, mTempFaceDir, Vector3.up );
			
			if ( !rigidbody.isKinematic ) {
				// The signed angle is scaled by m_TurningSmoothing, so the turn rate shrinks as
				// the facing lines up.
				rigidbody.angularVelocity = Vector3.up * ang * m_TurningSmoothing;
			}
		}
	}
	
	/// <summary>
	/// Removes each vector's component along the axis, measures the unsigned angle, and signs it by
	/// the cross product. Example: forward (0,0,1) and (1,0,0) about up give a cross of (0,1,0), so
	/// the result is +90.
	/// </summary>
	float AngleAroundAxis ( Vector3 dirA, Vector3 dirB, Vector3 axis ) {
		dirA = dirA - Vector3.Project ( dirA, axis );
		dirB = dirB - Vector3.Project ( dirB, axis );
		
		float angle = Vector3.Angle ( dirA, dirB );
		
		return angle * (Vector3.Dot ( axis, Vector3.Cross ( dirA, dirB ) ) < 0 ? -1 : 1);
	}

	public override void AutoMove(Vector3 target, float dis, OnFinished finish) {
		m_AutoMove = true;
		m_TargetPos = target;
		m_Distance = dis;
		onFinished = finish;
	}

	public override void StopAutoMove (){
		m_AutoMove = false;
		m_TargetPos = Vector3.zero;
		m_Distance = 0;
		onFinished = null;
		// The cancel callback runs once and is then cleared, so a second stop does nothing.
		if ( onCancle != null )
			onCancle ();
		onCancle = null;
	}

	public override void SetFollowTarget(Transform target, float moveDis, float stopDis, OnFinished finish) {
		if ( target != null ) {
			m_bFollowTarget = true;
			m_TransTarget = target;
		} else {
			m_bFollowTarget = false;
			m_TransTarget = null;
		}
	}

	public override void ChangeMoveSpeed (float speed){
		m_WalkingSpeed = speed;
		// Speeds below the original speed are raised to it, so this call can only keep or raise
		// the speed.
		if ( m_WalkingSpeed <= m_fOrgMoveSpeed ) {
			m_WalkingSpeed = m_fOrgMoveSpeed;
		}
	}
}
