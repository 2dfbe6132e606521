/*
 * Gives visual feedback for a catwalk tempo button. On press it shows a highlight and restarts a
 * screen-flash tween and a particle effect, and on release it hides the highlight. Start moves the
 * particles to the effect node, sets the tween length to the tempo manager's UnitTime, hides the
 * highlight and makes the flash sprite transparent.
 */
using UnityEngine;


using PrideLor;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Login;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.Room;

public class CatWalkTempoBtnEffect : MonoBehaviour
{
    [SerializeField]
    private GameObject m_objLightBtn;
    [SerializeField]
    private UISprite m_picLightScreen;

    [SerializeField]
    private bool m_isLeft = false;
    [SerializeField]
    private TweenAlpha m_tweenAlphaScreen;

	[SerializeField]
    private Transform m_transEffectNode;
	[SerializeField]
	private ParticleSystem m_psBtnEffect;

    // Use this for initialization
    void Start() 
	{
		if (m_transEffectNode != null)
		{
			if (m_psBtnEffect != null)
			{
				m_psBtnEffect.transform.position = m_transEffectNode.position;
			}
			else
			{
				Debug.LogError("CatWalkTempoBtnEffect Start, m_psBtnEffect can not be null.");
			}
		}
		else
		{
			Debug.LogError("CatWalkTempoBtnEffect Start, m_transEffectNode can not be null.");
		}

		if (m_tweenAlphaScreen != null)
        {
            // One flash lasts one tempo unit from the catwalk tempo manager.
            m_tweenAlphaScreen.duration = CatWalkStageTempoModeManage.Instance.UnitTime;
        }

        if (m_objLightBtn != null)
        {
            m_objLightBtn.SetActive(false);
        }

        if (m_picLightScreen != null)
        {
            Color defColor = m_picLightScreen.color;
            defColor.a = 0;
            m_picLightScreen.color = defColor;
        }
    }

    public void OnDisable()
    {
        // Turning the highlight off on disable means it is not still lit when the object comes
        // back.
        if (m_objLightBtn != null)
        {
            m_objLightBtn.SetActive(false);
        }
    }

    //是按下和松起
    private void OnPress(bool isPressed)
    {
        if (m_objLightBtn != null)
        {
            m_objLightBtn.SetActive(isPressed);
        }

        if (isPressed)
        {
            if (m_tweenAlphaScreen != null)
            {
                // Reset followed by Play(true) restarts the flash from the beginning on every
                // press, even if the last one has not finished.
                m_tweenAlphaScreen.Reset();
                m_tweenAlphaScreen.Play(true);
            }

			// Stopping before playing restarts the particles instead of leaving a running burst.
			m_psBtnEffect.Stop();
			m_psBtnEffect.Play();
        }
    }
}
