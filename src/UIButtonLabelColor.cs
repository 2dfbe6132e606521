/*
 * Switches a button label between normal and disabled text and effect colours. If no label is
 * assigned, Awake takes the first UILabel among the children and copies its current colour, and
 * its effect colour when it has an effect, as the normal values. The disabled colours always come
 * from the serialized fields.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Label Color")]
[ExecuteInEditMode]
public class UIButtonLabelColor : MonoBehaviour 
{
	[SerializeField] UILabel m_TargetLabel;
	[SerializeField] bool m_bNeedEffect = false;
	[SerializeField] Color m_NormalColor = Color.white;
    [SerializeField] Color m_DisabledColor = Color.white;
	[SerializeField] Color m_NormalEffectColor = Color.white;
	[SerializeField] Color m_DisabledEffectColor = Color.white;

	void Awake()
	{
		if(null == m_TargetLabel)
		{
			m_TargetLabel = GetComponentInChildren<UILabel>();
			if(null != m_TargetLabel)
			{
				m_NormalColor = m_TargetLabel.color;
				// Effect colours are swapped only when the found label has an effect style other
				// than None.
				m_bNeedEffect = (m_TargetLabel.effectStyle == UILabel.Effect.None)? false : true;
				if(m_bNeedEffect)
				{
					m_NormalEffectColor = m_TargetLabel.effectColor;
				}
			}
		}
	}
	/// <summary>
	/// Callers pass the enabled state. With no label found or assigned, the call does nothing.
	/// </summary>
	public void UpdateLabelColor(bool isEnabled)
	{
		if(null != m_TargetLabel)
		{
			if(isEnabled)
			{
				m_TargetLabel.color = m_NormalColor;
				if(m_bNeedEffect)
				{
					m_TargetLabel.effectColor = m_NormalEffectColor;
				}
			}	
			else
			{
				m_TargetLabel.color = m_DisabledColor;
				if(m_bNeedEffect)
				{
					m_TargetLabel.effectColor = m_DisabledEffectColor;
				}
			}
		}
	}
}
