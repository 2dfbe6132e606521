/*
 * Places a tweened guide arrow on a target transform when "GUIDEARROW_SHOW" carries an
 * Info_GuideArrow, and parks it back under this object on "GUIDEARROW_HIDE". Attach reparents the
 * arrow and picks one of the three sprites for the direction. It then sets the tween target and
 * tip label offset, restarts the tween, and clears the GuideBlockControl frame, reopening it
 * around the two dock corners when a camera and both corners are given. Dettach undoes the
 * reparenting and always clears the frame. Both paths call GuideBlockControl's static methods, so
 * its instance must have run Awake first.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Guide;

public class GuideArrowControl : MonoBehaviour
{
    [SerializeField]
    private Transform m_ArrowTrans = null;
    [SerializeField]
    private UISprite m_ArrowSpriteLR = null;
    [SerializeField]
    private UISprite m_ArrowSpriteTtoB = null;
    [SerializeField]
    private UISprite m_ArrowSpriteBtoT = null;
    [SerializeField]
    private Transform m_TransArrowGroup = null;
    [SerializeField]
    private TweenPosition m_ArrowTween = null;
    [SerializeField]
    private UILabel m_LabelTips = null;
    [SerializeField]
    private UISprite m_SpriteBg = null;
    [SerializeField]
    private UISprite m_SpriteNPC = null;

    /// <summary>
    /// The arrow starts hidden. Every widget registered with NGUIMath here is unregistered in
    /// OnDestroy from the same list, so a widget added to one list belongs in the other too.
    /// </summary>
    void Awake()
    {
        GlobalFunc.SetFont(gameObject);
        m_ArrowTrans.gameObject.SetActive(false);

        Messenger<object>.AddListener("GUIDEARROW_SHOW", OnShow);
        Messenger.AddListener("GUIDEARROW_HIDE", Dettach);

        NGUIMath.AddIgnoreWidget(m_ArrowSpriteLR);
        NGUIMath.AddIgnoreWidget(m_ArrowSpriteTtoB);
        NGUIMath.AddIgnoreWidget(m_ArrowSpriteBtoT);
        NGUIMath.AddIgnoreWidget(m_LabelTips);
        NGUIMath.AddIgnoreWidget(m_SpriteBg);
        NGUIMath.AddIgnoreWidget(m_SpriteNPC);
    }

    void OnDestroy()
    {
        Messenger<object>.RemoveListener("GUIDEARROW_SHOW", OnShow);
        Messenger.RemoveListener("GUIDEARROW_HIDE", Dettach);

        NGUIMath.RemoveIgnoreWidget(m_ArrowSpriteLR);
        NGUIMath.RemoveIgnoreWidget(m_ArrowSpriteTtoB);
        NGUIMath.RemoveIgnoreWidget(m_ArrowSpriteBtoT);
        NGUIMath.RemoveIgnoreWidget(m_LabelTips);
        NGUIMath.RemoveIgnoreWidget(m_SpriteBg);
        NGUIMath.RemoveIgnoreWidget(m_SpriteNPC);
    }

    /// <summary>
    /// Payloads that are null or not Info_GuideArrow fail the as-cast and are dropped without any
    /// change to the arrow.
    /// </summary>
    void OnShow(object obj)
    {
        Info_GuideArrow info = obj as Info_GuideArrow;
        if (info != null)
        {
            Attach(info.mArrowNode, info.mArrowDir, info.m_Camera, info.mDockTL, info.mDockBR, info.mArrowLayer, info.mIsFullScreen);
        }
    }

    void Attach( Transform arrowNode, GuideArrowDir arrowDir, 
                 Camera cam, Transform dockTL, Transform dockBR, 
                 GameLayer arrowLayer, bool isFullHide )
    {
        m_ArrowTrans.gameObject.SetActive(true);

        // Reparent first so the local position, rotation and scale below are measured in
        // arrowNode's space; the z of -10 matches the z of every tween target set below.
        m_ArrowTrans.parent = arrowNode;
        m_ArrowTrans.localPosition = new Vector3(0f, 0f, -10f);
        m_ArrowTrans.localRotation = Quaternion.Euler(0f, 0f, 0f);
        m_ArrowTrans.localScale = Vector3.one;

        // A direction outside these four still activates the arrow and resets the tween, but keeps
        // the sprites, rotation, tween target and tip offset left by the previous call.
        if (arrowDir == GuideArrowDir.L2R)
        {
            m_ArrowSpriteLR.gameObject.SetActive(true);
            m_ArrowSpriteTtoB.gameObject.SetActive(false);
            m_ArrowSpriteBtoT.gameObject.SetActive(false);
            // L2R reuses the left-right sprite turned 180 degrees about y, so the tween target
            // and tip offset are mirrored compared with R2L (-20 against 20, 30 against -30).
            m_TransArrowGroup.localRotation = Quaternion.Euler(0f, -180f, 0f);
            m_ArrowTween.to = new Vector3(-20f, 0f, -10f);
            Vector3 vPosTips = m_LabelTips.cachedTransform.localPosition;
            vPosTips.x = 30f;
            m_LabelTips.cachedTransform.localPosition = vPosTips;
        }
        else if (arrowDir == GuideArrowDir.R2L)
        {
            m_ArrowSpriteLR.gameObject.SetActive(true);
            m_ArrowSpriteTtoB.gameObject.SetActive(false);
            m_ArrowSpriteBtoT.gameObject.SetActive(false);
            m_TransArrowGroup.localRotation = Quaternion.Euler(0f, 0f, 0f);
            m_ArrowTween.to = new Vector3(20f, 0f, -10f);
            Vector3 vPosTips = m_LabelTips.cachedTransform.localPosition;
            vPosTips.x = -30f;
            m_LabelTips.cachedTransform.localPosition = vPosTips;
        }
        else if (arrowDir == GuideArrowDir.T2B)
        {
            // The vertical cases swap sprites instead of rotating: T2B tweens toward y 20 and B2T
            // toward y -20, and both put the tip at x -30 like R2L.
            m_ArrowSpriteLR.gameObject.SetActive(false);
            m_ArrowSpriteTtoB.gameObject.SetActive(true);
            m_ArrowSpriteBtoT.gameObject.SetActive(false);
            m_TransArrowGroup.localRotation = Quaternion.Euler(0f, 0f, 0f);
            m_ArrowTween.to = new Vector3(0f, 20f, -10f);
			Vector3 vPosTips = m_LabelTips.cachedTransform.localPosition;
			vPosTips.x = -30f;
			m_LabelTips.cachedTransform.localPosition = vPosTips;
        }
        else if (arrowDir == GuideArrowDir.B2T)
        {
            m_ArrowSpriteLR.gameObject.SetActive(false);
            m_ArrowSpriteTtoB.gameObject.SetActive(false);
            m_ArrowSpriteBtoT.gameObject.SetActive(true);
            m_TransArrowGroup.localRotation = Quaternion.Euler(0f, 0f, 0f);
            m_ArrowTween.to = new Vector3(0f, -20f, -10f);
			Vector3 vPosTips = m_LabelTips.cachedTransform.localPosition;
			vPosTips.x = -30f;
			m_LabelTips.cachedTransform.localPosition = vPosTips;
        }
        // Reset runs only after the branch above has set the new target, so the tween starts over
        // with it.
        m_ArrowTween.Reset();

        // Hide first so a frame left by an earlier Attach is cleared even when this call has no
        // camera or dock corners.
        GuideBlockControl.HideBlock();
        if ( cam != null && dockTL != null && dockBR != null )
        {
            // The corners go to screen space through the arrow's camera; GuideBlockControl maps
            // them back through its own camera.
            Vector3 screenTL = cam.WorldToScreenPoint(dockTL.position);
            Vector3 screenBR = cam.WorldToScreenPoint(dockBR.position);
            GuideBlockControl.ShowBlock(screenTL, screenBR, isFullHide);
        }

        CommonFunc.SetLayer(m_ArrowTrans.gameObject, arrowLayer);
    }

    /// <summary>
    /// The arrow is only re-parked while it is still under another parent, so a second hide leaves
    /// it untouched, but the block frame is hidden on every call.
    /// </summary>
    void Dettach()
    {
        if ( m_ArrowTrans.parent != this.transform )
        {
            m_ArrowTrans.parent = this.transform;
            m_ArrowTrans.localPosition = Vector3.zero;
            m_ArrowTrans.localRotation = Quaternion.Euler(0f, 0f, 0f);
            m_ArrowTrans.localScale = Vector3.one;

            // Inactive, as Awake leaves it, and on the UI layer in place of the layer Attach
            // applied.
            CommonFunc.SetLayer(m_ArrowTrans.gameObject, GameLayer.UI);
            m_ArrowTrans.gameObject.SetActive(false);
        }

        GuideBlockControl.HideBlock();
    }
}
