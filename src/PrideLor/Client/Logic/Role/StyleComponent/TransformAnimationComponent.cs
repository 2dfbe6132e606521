/*
 * Loads a transformed player's idle clips one after another inside one coroutine and reports the
 * extra clip names through onLoaded. The clip info is looked up by the player's TransformID. The
 * stand clip takes the Stand state's name so the normal stand plays it, and the other clips keep
 * their own names.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Transform;
using PrideLor.Client.Loader;

namespace PrideLor.Client.Logic.Role.StyleComponent
{
    /// <summary>
    /// The idle clips of a transformed player: its transform's stand clip becomes the stand, and
    /// its other stand clips are added for the style to play at random.
    /// </summary>
    public class TransformAnimationComponent
    {
        public IEnumerator OnLoadAni(PlayerBase owner, PlayerStyle style, Callback<List<string>> onLoaded)
        {
            List<string> clipList = new List<string>();
            ClothEffectAniInfo info = null;
            // A TransformID of 0 skips the lookup, and missing info means no clips are loaded.
            // onLoaded is still called, with an empty list.
            if (owner != null && owner.RoleAttr != null && owner.RoleAttr.TransformID != 0)
            {
                info = StaticData.TransfomrInfoMgr.GetClothEffectAniInfoByClothEffectTransformID(owner.RoleAttr.TransformID);
            }
            if (info != null)
            {
                // IsBoy picks the male or female set for both the stand clip and the extra list.
                bool isBoy = owner.RoleAttr.IsBoy;
                string stand = info.GetWorldStand(isBoy);
                if (!string.IsNullOrEmpty(stand))
                {
                    IEnumerator itor = AnimationLoader.LoadSingleAnimation(stand);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    if (style.OwnerAni != null)
                    {
                        // Adding the clip under the Stand state's name and then cross-fading to it
                        // makes the transform's stand the clip the player idles in at once.
                        style.OwnerAni.AddClip(AnimationLoader.GetAnimationClip(stand), AniMoveState.Stand.ToString(), WrapMode.Loop, 0);
                        style.OwnerAni.CrossFade(AniMoveState.Stand.ToString());
                    }
                }
                List<string> standList = isBoy ? info.MaleStandList : info.FemalealeStandList;
                for (int i = 0; i < standList.Count; i++)
                {
                    IEnumerator itor = AnimationLoader.LoadSingleAnimation(standList[i]);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    if (style.OwnerAni != null)
                    {
                        style.OwnerAni.AddClip(AnimationLoader.GetAnimationClip(standList[i]), standList[i], WrapMode.Once, (int)PlayerAniLayer.IdleSecond);
                        // A name goes into the reported list only when its clip was actually added
                        // to the Animation.
                        clipList.Add(standList[i]);
                    }
                }
            }
            // The callback runs once, after every load has finished.
            if (onLoaded != null)
            {
                onLoaded(clipList);
            }
        }
    }
}
