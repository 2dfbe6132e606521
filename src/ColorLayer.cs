/*
 * Serializable settings pairing a factor range with fill, label and outline colors.
 */
using System;
using UnityEngine;

[Serializable]
public class ColorLayer
{
	public float m_MinFactor;

	public float m_MaxFactor;

	public Color m_Color = Color.white;

	public Color m_LabelColor = Color.white;

	public Color m_LabelOutlineColor = Color.white;
}
