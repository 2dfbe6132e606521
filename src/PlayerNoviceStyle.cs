#region header
/*********************************************************************
 * ProjectName:  	PrideLor
 * FileName:	  	PlayerStyle_Novice.cs
 * Description:   	玩家的模型表演风格
*********************************************************************/
#endregion

using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Loader;

public class PlayerNoviceStyle : PlayerStyle
{
	/// <summary>
	/// The enum names double as the animation clip keys, and Max is only the loop bound.
	/// </summary>
	private enum NoviceAniType : byte
	{
		Stand = 0,
		Pose  = 1,

		Max,
	}

	#region override

	public override PlayerStyleType StyleType
	{
		get { return PlayerStyleType.Novice; }
	}

	protected override void InitAnimation()
	{
		base.InitAnimation();

		// Without an owner or its attributes, only the base animations are set up.
		if (null == OwnerPlayer || OwnerPlayer.RoleAttr == null) {
			return;
		}

		bool isBoy = OwnerPlayer.RoleAttr.IsBoy;


		string clipName;
		AnimationClip clip;

		// idle
		clipName = NoviceTeachData.GetNoviceIdleClipName(isBoy);
		if (!string.IsNullOrEmpty(clipName)) {
			clip = AnimationLoader.GetAnimationClip(clipName);
			if (clip != null) {
				// Idle is registered under "Stand" as a looping clip on layer 2 and faded in at
				// once.
				OwnerAni.AddClip(clip, NoviceAniType.Stand.ToString(), WrapMode.Loop, 2, 0f);

				OwnerAni.CrossFade(NoviceAniType.Stand.ToString());
			}
		}

		// pose
		clipName = NoviceTeachData.GetStylePoseClipName(OwnerPlayer);
		if (!string.IsNullOrEmpty(clipName)) {
			clip = AnimationLoader.GetAnimationClip(clipName);
			if (clip != null) {
				// Pose plays once on layer 3 and is only registered here; it is played later by
				// OnPose.
				OwnerAni.AddClip(clip, NoviceAniType.Pose.ToString(), WrapMode.Once, 3);
			}
		}
	}


	#endregion

    public override void BeRemoved()
    {
        base.BeRemoved();
        // Walks Stand through Pose by enum order, so removing a clip relies on its name being in
        // the enum before Max.
        for (NoviceAniType i = NoviceAniType.Stand; i < NoviceAniType.Max; ++i)
        {
            this.OwnerAni.DestroyClip(i.ToString());
        }
    }
	public void OnPose()
	{
		// Does nothing before awake or when no Pose clip was loaded.
		if ( this.HasAwaked && this.OwnerAni[NoviceAniType.Pose.ToString()] != null) {
			this.OwnerAni.CrossFadeRewind(NoviceAniType.Pose.ToString(), 0f, PlayMode.StopSameLayer);
		} 
	}
}
