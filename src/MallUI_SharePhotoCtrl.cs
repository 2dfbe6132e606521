/*
 * Shows a background image on the share-photo view and exposes the share camera and two dock
 * positions. InitSharePhoto hides the background, loads the texture by its fixed name only when a
 * main player exists, and shows it once the texture is available. ReleaseBGTexture drops the
 * reference before telling the loader to release the same name.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Logic;
using PrideLor.Client.Loader;

public class MallUI_SharePhotoCtrl : MonoBehaviour
{
    [SerializeField]
    UITexture m_BGTexture;

    [SerializeField]
    Camera m_SharePhotoCamera;

    [SerializeField]
    Transform m_RoleCameTLDock;

    [SerializeField]
    Transform m_RoleCamBRDock;

    string mstrBGName = "huiguniangzhiye";

    public void ReleaseBGTexture()
    {
        m_BGTexture.mainTexture = null;
        PrideLor.Client.Loader.ExtraLoader.ReleaseExtraTexture(mstrBGName);
    }

    public IEnumerator InitSharePhoto()
    {
        m_BGTexture.gameObject.SetActive(false);
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            // The loader's enumerator is stepped by hand, yielding one frame per step, so this
            // method has to run as a coroutine.
            var itor = PrideLor.Client.Loader.ExtraLoader.LoadExtraTextureSync(mstrBGName);
            while (itor.MoveNext())
            {
                yield return null;
            }
            Texture tex = PrideLor.Client.Loader.ExtraLoader.GetExtraTexture(mstrBGName);

            if (tex != null)
            {
                m_BGTexture.mainTexture = tex;
                m_BGTexture.gameObject.SetActive(true);
            }
        }
    }

    public Camera GetSharePhotoCamera()
    {
        return m_SharePhotoCamera;
    }

    public Vector3 GetRoleCamTopLeftDock()
    {
        // Returns the dock transform's world position, not its local position.
        return m_RoleCameTLDock.position;
    }

    public Vector3 GetRoleCamBottomRightDock()
    {
        return m_RoleCamBRDock.position;
    }
}
