using UnityEngine;

namespace PrideLor.Client.Common
{
    public interface IBehaviourOperation
    {
        BehaviourID BehaviourID
        {
            get;
        }


        BehaviourUIType BehaviourUIType
        {
            get;
        }

        /// <summary>
        /// Get the move to transform for the player, if it exists, or return null.
        /// </summary>
        Transform GetPlayerMoveToTrans();

        string GetBoyAnimation();
        string GetGirlAnimation();

        /// <summary>
        /// Couple clips vary by relationType, a raw byte rather than an enum, as well as by sex.
        /// </summary>
        string GetBoyCoupleAnimation( byte relationType);
        string GetGirlCoupleAnimation( byte relationType);

        ParticleSystem GetExpressLoveEffect();

        ParticleSystem GetShowLoveEffect();
    }
}
