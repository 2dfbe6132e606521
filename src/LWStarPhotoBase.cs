using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 情花围观与节目介绍的Photo显示基类
/// </summary>
[Serializable]
public class LWStarPhotoBase
{
    [SerializeField]
    protected Glob_UIPhoto mPhoto;

    [SerializeField]
    protected UILabel mLblRoleName;

    /// <summary>
    /// 初始化图片头像
    /// </summary>
    public IEnumerator Init(uint roleId, string roleName, PrideLor.Client.Common.Sex_Type sex, bool isNpc, string photoName)
    {
        // Without a photo widget the name label is not set either.
        if (null != mPhoto)
        {
            if (null != mLblRoleName)
            {
                mLblRoleName.text = roleName;
            }

            // Always loads the small photo type; the loader is stepped by hand one frame per
            // yield.
            IEnumerator itor = mPhoto.LoadPhoto(roleId, sex, PrideLor.Client.Common.PhotoType.Small);

            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }

    public virtual void Release()
    {
        if (null != mPhoto)
        {
            mPhoto.ReleasePhoto();
        }
    }
}
