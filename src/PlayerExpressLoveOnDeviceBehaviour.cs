/*
 * A behaviour for the on-device express-love action that supplies the move-to transform, the
 * single-player animations and two particle effects. The paired animation depends on the relation
 * byte: a couple or owner relation picks the couple clip, and any other value picks the normal
 * clip used when the neighbour is not a partner.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class PlayerExpressLoveOnDeviceBehaviour : BehaviourOperation {
	
	public override BehaviourID BehaviourID{
		get { return BehaviourID.PlayerExpressLoveOnDevice; }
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

	[SerializeField]
	private ParticleSystem m_ExpressLoveEffect;//切换到心形曲线特效
	
	[SerializeField]
	private ParticleSystem m_ShowLoveEffect;//表白特效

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
		// For example, passing (byte)PlayerRelationType.CUR_PLAYER_OWNER returns the couple clip,
		// while any value not listed falls back to the normal clip.
		if (relationType == (byte)PlayerRelationType.CUR_PLAYER_COUPLE ||
			relationType == (byte)PlayerRelationType.CUR_PLAYER_OWNER) {
			return m_BoyCoupleAniName;
		}
		return m_BoyNormalAniName;
	}
	
	/// <summary>
	/// Applies the same relation test as the boy variant to the girl clips.
	/// </summary>
	public override string GetGirlCoupleAnimation(byte relationType) {
		if (relationType == (byte)PlayerRelationType.CUR_PLAYER_COUPLE ||
			relationType == (byte)PlayerRelationType.CUR_PLAYER_OWNER) {
			return m_GirlCoupleAniName;
		}
		return m_GirlNormalAniName;
	}

	//拉近动作后播放特效
	public override ParticleSystem GetExpressLoveEffect()
	{
		return m_ExpressLoveEffect;
	}
	
	//切换动作展示爱心特效
	public override ParticleSystem GetShowLoveEffect()
	{
		return m_ShowLoveEffect;
	}
}
