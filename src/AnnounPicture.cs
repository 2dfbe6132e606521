/*
 * Shows one announcement picture. SetIcon is a coroutine that treats its argument as an item id,
 * looks the item up, loads that item's atlas over as many frames as the loader needs, then sets
 * the sprite and its size; a name that is not a number, or an unknown id, hides the icon.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Loader;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Item;

public class AnnounPicture : CacheItemBase
{
    [SerializeField]
    private UISprite m_Icon;

    public IEnumerator SetIcon(string iconName)
    {
        int id = 0;
        // A non-numeric name leaves res false, and that is what hides the icon below.
        bool res = int.TryParse(iconName, out id);
        CItemInfo itemInfo = new CItemInfo();
        if (res)
        {
            itemInfo = ItemDataMgr.GetByID((uint)id);
        }
        else
        {
            itemInfo = null;
        }

        // The icon is shown only when both the widget and the item exist.
        if (m_Icon != null && itemInfo != null)
        {
            //图片
            IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(itemInfo.m_strAtlas);
            // The loader's steps run inside this coroutine, one frame per step, so the caller
            // waits until the atlas has loaded.
            while (itor.MoveNext())
            {
                yield return null;
            }

            UIAtlas picAtlas = UIAtlasLoader.GetUIAtlas(itemInfo.m_strAtlas);

            if (picAtlas != null)
            {
                this.m_Icon.atlas = picAtlas;
                this.m_Icon.spriteName = itemInfo.m_strIcon;

                //设置宽高
                Vector3 spriteScale = GlobalFunc.SpriteScale(m_Icon.atlas, m_Icon.spriteName);
                // The scale comes from the sprite's own size in the atlas, so each picture is
                // drawn at its native size.
                m_Icon.cachedTransform.localScale = spriteScale;
            }
            else
            {
                Debug.LogError("Atlas: " + itemInfo.m_strAtlas + " not exist");
            }

            m_Icon.gameObject.SetActive(true);
        }
        else
        {
            // Also reached when TryParse fails or the id is unknown.
            m_Icon.gameObject.SetActive(false);
        }

    }
}
