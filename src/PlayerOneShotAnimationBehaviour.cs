/*
 * A behaviour for an animation played once, shown with the one-shot UI type, that supplies a
 * move-to transform and one clip for each gender, with no paired couple clips.
 */
using UnityEngine;
using PrideLor.Client.Common;

    //播放一次动作的行为
    public class PlayerOneShotAnimationBehaviour : BehaviourOperation
	{
		public override BehaviourID BehaviourID {
			get { return BehaviourID.PlayerOneShotAnimation; }
		}

		public override BehaviourUIType BehaviourUIType {
			get { return BehaviourUIType.OneShotAniUI; }
		}

		[SerializeField]
		private Transform m_Trans;
		
		[SerializeField]
		private string m_BoySingleAniName;//男生单人动画
		[SerializeField]
		private string m_GirlSingleAniName;//女生单人动画

		public override Transform GetPlayerMoveToTrans ()
		{
			return m_Trans;
		}

		//单人动画
		public override string GetBoyAnimation () {
			return m_BoySingleAniName;
		}

		public override string GetGirlAnimation () {
			return m_GirlSingleAniName;
		}
	}
