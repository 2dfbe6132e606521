/*
 * Displays a title either as an atlas sprite or as a particle effect loaded asynchronously, and
 * exposes its width for layout. ShowTitle first releases the previous effect. For an atlas title
 * it scales the sprite and invokes the finished callback at once. For a particle title it hides
 * the sprite, takes the given width and invokes the callback from OnLoadTitle once the effect has
 * been instantiated under the effect parent. MovePos and UpdateTitleParentPos reposition the
 * pieces, and Hide zeroes the width while hiding both.
 */
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Title;
using PrideLor.Client.Loader;
using UnityEngine;

[System.Serializable]
public class HornUIParam
{
    [SerializeField]
    UISprite m_SprTitle;

    [SerializeField]
    Transform m_TransTitleEffect;

    string m_EffectName;

    GameObject m_Effect;

    /// <summary>
    /// Set on each ShowTitle call and invoked once the title is ready; Release clears it.
    /// </summary>
    Callback m_LoadFinished;

    public float Width
    {
        get;
        private set;
    }

    Vector3 m_v3CachedTitleParentPos = Vector3.zero;

    public Vector3 TitleParentCachedPos
    {
        get { return m_v3CachedTitleParentPos; }
    }

    public GameObject EffectTitle
    {
        get { return m_Effect; }
    }

    public void ShowTitle(IconStruct iconStruct,float effectWidth,float uiScale)
    {
        ShowTitle(iconStruct, effectWidth, uiScale, null);
    }

	public void ShowTitle(IconStruct iconStruct, float effectWidth, float uiScale, Callback loadFinished)
    {
        Release();
        m_LoadFinished = loadFinished;
		if(iconStruct != null)
		{
            TitleResFrom strFlagType = iconStruct.GetFlagType;
			if(strFlagType == TitleResFrom.FromAtlas)
			{
				if(m_SprTitle != null)
                {
                    m_SprTitle.gameObject.SetActive(true);
                    m_SprTitle.spriteName = iconStruct.m_strName;
					// Width is the sprite's base x scale times uiScale; for example, a base scale
					// of 120 with uiScale 0.5 gives a Width of 60.
					Vector3 scale = GlobalFunc.SpriteScale(m_SprTitle.atlas, m_SprTitle.spriteName);
					scale.x *= uiScale;
					scale.y *= uiScale;
					m_SprTitle.cachedTransform.localScale = scale;
					Width = scale.x;
                }

                // The callback fires even when no sprite is assigned.
                if (m_LoadFinished != null)
                {
                    m_LoadFinished();
                }
            }
            else if (strFlagType == TitleResFrom.FormParticle)
			{
                if (m_SprTitle != null)
                {
                    m_SprTitle.gameObject.SetActive(false);
                }
				m_EffectName = iconStruct.m_strName;
				// For particle titles, Width is the caller's effectWidth rather than a measured
				// size.
				Width = effectWidth;
                EffectLoader.LoadEffectAsync(m_EffectName, OnLoadTitle);
            }
        }
        if (m_TransTitleEffect != null)
        {
            // Records the effect parent's local position at each ShowTitle, which
            // TitleParentCachedPos then returns.
            m_v3CachedTitleParentPos = m_TransTitleEffect.transform.localPosition;
        }
        if (m_TransTitleEffect != null)
        {
            UIUtils.SetActive(m_TransTitleEffect, true);
        }
    }

    public void MovePos(Transform trans, Vector3 offset)
    {
        if (m_SprTitle != null)
        {
			// Adds a pivot correction of (-0.5, 0.5) minus pivotOffset, scaled by the sprite's
			// local scale. For example, with pivotOffset (0, 0) and scale (100, 20), the extra
			// offset is (-50, 10).
			CommonFunc.SetTransOffset(m_SprTitle.transform, trans, offset + 
			                          Vector3.Scale((Vector2.up / 2 - Vector2.right / 2 - m_SprTitle.pivotOffset), m_SprTitle.cachedTransform.localScale));
        }
        if (m_TransTitleEffect != null)
        {
            CommonFunc.SetTransOffset(m_TransTitleEffect, trans, offset);
        }
    }

    public void UpdateTitleParentPos(Vector3 newPos)
    {
        if (m_TransTitleEffect != null)
        {
            m_TransTitleEffect.localPosition = newPos;
        }
    }

    public void Release()
    {
        m_LoadFinished = null;
        if (m_Effect != null)
        {
            GameObject.Destroy(m_Effect);
        }
        // Releases the loader's hold on the previous particle name with the same callback used to
        // load it. The name is then cleared, so a second Release skips this step.
        if (!string.IsNullOrEmpty(m_EffectName))
        {
            EffectLoader.ReleaseEffect(m_EffectName, OnLoadTitle);
            m_EffectName = null;
        }
    }
	
	public void Hide()
	{
		// Hide only deactivates the title; the loaded effect is freed only by Release.
		Width = 0;
		if(m_SprTitle != null)
		{
			m_SprTitle.gameObject.SetActive(false);
		}
		if(m_TransTitleEffect != null)
		{
			m_TransTitleEffect.gameObject.SetActive(false);
		}
	}

    void OnLoadTitle(string str)
    {
        GameObject go = EffectLoader.GetEffectSource(str);
        if (go != null)
        {
            m_Effect = GameObject.Instantiate(go) as GameObject;
            if (m_Effect != null)
            {
                // Parents the copy under the effect transform at its local origin while keeping
                // the prefab's own rotation and scale.
                m_TransTitleEffect.gameObject.SetActive(true);
			
                Transform tfTitleEffect = m_Effect.transform;
                Transform tfGo = go.transform;
                tfTitleEffect.parent = m_TransTitleEffect;
                tfTitleEffect.localPosition = Vector3.zero;
                tfTitleEffect.localRotation = tfGo.localRotation;
                tfTitleEffect.localScale = tfGo.localScale;
            }
            else
            {
                Debug.LogError("TitleParam.OnLoadTitle m_Effect can not be null" );
            }
        }
        else
        {
            Debug.LogError("TitleParam.OnLoadTitle effectPrefab can not be null" );
        }
        // The callback runs even when loading failed, so callers still get notified.
        if (m_LoadFinished != null)
        {
            m_LoadFinished();
        }
    }
}
