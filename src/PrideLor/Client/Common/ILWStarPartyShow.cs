/*
 * Contract for opening a popup UI about one role, given a Transform.
 */
using UnityEngine;

namespace PrideLor.Client.Common
{
    public interface ILWStarPartyShow
    {
        void OpenPopupUI(uint roleId, string roleName, byte sex, Transform targetTransf);
    }
}
