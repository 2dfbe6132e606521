/*
 * Shows the room header: id and name labels, the lock icon, and a reset button visible only to the
 * host. The background is either a sprite from a named atlas, loaded asynchronously when not
 * cached, or a default background object. ReleaseBackground goes back to the default before
 * releasing the atlas.
 */
#region using

using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using UnityEngine;

#endregion

public class AmusementUI_RoomInfomation : MonoBehaviour
{
    [SerializeField]
    private UISprite m_LockIcon;

    [SerializeField]
    private UILabel m_RoomId;

    [SerializeField]
    private UILabel m_RoomName;

    /// <summary>
    /// 房间背景
    /// </summary>
    [SerializeField]
    private UISprite m_RoomBackground;

    /// <summary>
    /// 初始房间背景
    /// </summary>
    [SerializeField]
    private GameObject m_InitRoomBackground;

    /// <summary>
    /// 重置按钮
    /// </summary>
    [SerializeField]
    private UIImageButton m_ResetBtn;

    [SerializeField]
    private AmusementUI_ChangeInfo m_RoomInfo;

    private void OnClickPasswordBtn()
    {
        if (null != m_RoomInfo)
        {
            m_RoomInfo.gameObject.SetActive(true);
            m_RoomInfo.InitChangeInfo();
        }
    }

    /// <summary>
    /// 根据id和name设置房间Id和名称
    /// </summary>
    public void UpdateRoomInfo(uint id, string name)
    {
        m_RoomName.text = name;
        // The id is padded to at least three digits, so 7 shows as "007" and 1234 stays "1234".
        m_RoomId.text = id.ToString("D3");
    }

    /// <summary>
    /// 根据图片名称设置房间颜色背景
    /// </summary>
    public void ChangeRoomColor(string atlasName, string spriteName)
    {
        // The coroutine runs on this component, so the background only finishes loading while the
        // object stays active.
        StartCoroutine(SetRoomColor(atlasName, spriteName));
    }

    /// <summary>
    /// 设置房间加锁图标的显示
    /// </summary>
    public void UpdateRoomLock(bool tolock)
    {
        m_LockIcon.gameObject.SetActive(tolock);
    }

    public void SetAuthority(bool ishost)
    {
        m_ResetBtn.gameObject.SetActive(ishost);
    }

    public void ReleaseBackground(string atlasName)
    {
        SetBackgroudDefault();
        if (!string.IsNullOrEmpty(atlasName))
        {
            UIAtlasLoader.ReleaseUIAtlas(atlasName);
        }   
    }

    private IEnumerator SetRoomColor(string atlasName, string spriteName)
    {
        // The default background is hidden up front. If the atlas still cannot be found after
        // loading, neither background is shown.
        m_InitRoomBackground.gameObject.SetActive(false);
        if (!string.IsNullOrEmpty(atlasName))
        {
            UIAtlas atlas = UIAtlasLoader.GetUIAtlas(atlasName);
            if (null == atlas)
            {
                var itor = UIAtlasLoader.LoadUIAtlasAsync(atlasName);
                // The atlas loader is stepped once per frame, then the atlas is looked up again
                // from the cache.
                while (itor.MoveNext())
                {
                    yield return null;
                }
                atlas = UIAtlasLoader.GetUIAtlas(atlasName);
            }

            if (null != atlas)
            {
                m_RoomBackground.gameObject.SetActive(true);
                m_RoomBackground.atlas = atlas;
                m_RoomBackground.spriteName = spriteName;
                m_RoomBackground.type = UISprite.Type.Sliced;
                // The colored background is drawn as a sliced sprite at a fixed size of 400 by 61.
                m_RoomBackground.cachedTransform.localScale = new Vector3(400, 61, 1);
            }
        }
        else
        {
            SetBackgroudDefault();
        }
    }

    private void SetBackgroudDefault()
    {
        // The atlas reference is cleared before ReleaseBackground releases it.
        m_RoomBackground.atlas = null;
        m_RoomBackground.gameObject.SetActive(false);
        m_InitRoomBackground.gameObject.SetActive(true);
        m_InitRoomBackground.transform.localScale = new Vector3(376, 28, 1);
    }
}
