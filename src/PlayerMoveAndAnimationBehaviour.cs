/*
 * Uses the same animation selection as the express-love behaviour but has no particle effects. It
 * supplies a move-to transform, a single clip for each gender, and paired clips chosen by the
 * relation byte: a couple or owner relation gets the couple clip and every other value gets the
 * normal one. It reports the on-device UI type.
 */
using UnityEngine;
using PrideLor.Client.Common;

//主角移动和动画
public class PlayerMoveAndAnimationBehaviour : BehaviourOperation {

	public override BehaviourID BehaviourID{
		get { return BehaviourID.PlayerMoveAndAnimation; }
	}

	public override BehaviourUIType BehaviourUIType{
		get { return BehaviourUIType.OnDeviceUI; }
	}

	[SerializeField]
	private Transform m_Trans;//人物位置
	
	[SerializeField]
	private string m_BoySingleAniName;//男生单人动画
	[SerializeField]
	private string m_GirlSingleAniName;//女生单人动画
	
	[SerializeField]
	private string m_BoyNormalAniName;//男生旁边有非情侣动画
	[SerializeField]
	private string m_GirlNormalAniName;//女生旁边非情侣动画
	
	[SerializeField]
	private string m_BoyCoupleAniName;//男生情侣动画
	[SerializeField]
	private string m_GirlCoupleAniName;//女生情侣动画
	
	public override Transform GetPlayerMoveToTrans()
	{	
		return m_Trans;
	}
	
	//单人动画
	public override string GetBoyAnimation()
	{
		return  m_BoySingleAniName;
	}
	
	public override string GetGirlAnimation() 
	{
		return  m_GirlSingleAniName;
	}
	
	//拉近距离动作，是否为情侣
	public override string GetBoyCoupleAnimation(byte relationType) {
		// The enum values are cast to byte before the comparison, so callers must pass the
		// relation in that same byte encoding.
		if (relationType == (byte)PlayerRelationType.CUR_PLAYER_COUPLE ||
			relationType == (byte)PlayerRelationType.CUR_PLAYER_OWNER) {
			return m_BoyCoupleAniName;
		}
		return m_BoyNormalAniName;
	}
	
	public override string GetGirlCoupleAnimation(byte relationType) {
		if (relationType == (byte)PlayerRelationType.CUR_PLAYER_COUPLE ||
			relationType == (byte)PlayerRelationType.CUR_PLAYER_OWNER) {
			return m_GirlCoupleAniName;
		}
		return m_GirlNormalAniName;
	}
}
