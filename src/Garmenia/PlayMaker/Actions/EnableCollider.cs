/*
 * PlayMaker action that, on entering its state, sets the target object's collider enabled flag to
 * the Enable value and then finishes at once.
 */
namespace Garmenia.PlayMaker.Actions
{
    using UnityEngine;
    using HutongGames.PlayMaker;
    /// <summary>
    /// 启用或禁用碰撞体
    /// </summary>
    [ActionCategory(ActionCategory.Tween)]
    public class EnableCollider : FsmStateAction
    {
        [CheckForComponent(typeof(Collider))]
        [Tooltip("The GameObject with an UISprite component.")]
        [RequiredField]
        public FsmOwnerDefault gameObject;

        [Tooltip("New Sprite Name.")]
        public FsmBool Enable;

        public override void Reset()
        {
            gameObject = null;
        }

        public override void OnEnter()
        {
            var go = Fsm.GetOwnerDefaultTarget(gameObject);
            if (go != null)
            {
                // An object without a collider is skipped, but Finish still runs, so the state
                // never waits.
                if (go.collider)
                {
                    go.collider.enabled = Enable.Value;
                }
            }

            Finish();
        }
    }
}
