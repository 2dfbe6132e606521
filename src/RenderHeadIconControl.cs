/*
 * Renders a bust photo of one outfit into a UI texture. InitRenderHeadIcon first frees any earlier
 * photo, strips the given model and loads every cloth part, then every cloth effect. It then waits
 * one frame, captures a 256 by 256 image through a temporary bust camera, and destroys that camera
 * again. ReleaseRenderHeadIcon frees the captured image and hides the texture, and a null model
 * leaves the photo released and empty.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using System.Collections;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Item;
using System.Collections.Generic;

public class RenderHeadIconControl : MonoBehaviour
{
    [SerializeField]
    private Camera m_Camera;
    [SerializeField]
    private UITexture m_picBust;


    private CaptureCameraData m_CurrentCaptureData;

    public IEnumerator InitRenderHeadIcon(Dictionary<ItemCloth_Type, CEquipItem> dicCloths, PlayerBase playerBase)
    {
        ReleaseRenderHeadIcon();
        IEnumerator itor = null;
        
        if (playerBase != null)
        {
            itor = playerBase.RevertBodyAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }


            if (dicCloths != null)
            {
                foreach (var kv in dicCloths)
                {
                    string partResName = kv.Value.m_ItemInfo.m_strAtlas + ".clh";
                    itor = playerBase.LoadBodyPartAsync(kv.Value.m_ItemInfo.m_nType, (ItemCloth_Type)kv.Value.m_ItemInfo.GetClothPos(), partResName, null);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }

            if (dicCloths != null)
            {
                foreach (var kv in dicCloths)
                {
                    itor = playerBase.LoadClothEffect(kv.Value.m_EffectId, kv.Key, kv.Value.ItemInfo.m_ClothColor);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
            // The extra frame lets the loaded parts and effects appear before the capture.
            yield return null;

            Camera gtCamera = playerBase.CreateUIBustCamera(m_Camera);
            m_CurrentCaptureData = new CaptureCameraData().CaptureCamera(new List<Camera>() { gtCamera }, 256, 256);
            if (m_picBust != null)
            {
                m_picBust.mainTexture = m_CurrentCaptureData.m_Texture;
                m_picBust.gameObject.SetActive(true);
            }

            // 恢复
            playerBase.DestroyUIBustCamera();
        }
    }

    /// <summary>
    /// Clears the reference after releasing, so a second call does nothing.
    /// </summary>
    public void ReleaseRenderHeadIcon()
    {
        if (m_picBust != null)
        {
            m_picBust.mainTexture = null;
            m_picBust.gameObject.SetActive(false);
        }

        if (m_CurrentCaptureData != null)
        {
            m_CurrentCaptureData.ReleaseImage();
            m_CurrentCaptureData = null;
        }
    }
}
