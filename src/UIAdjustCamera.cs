using UnityEngine;

public class UIAdjustCamera : MonoBehaviour 
{
	private Camera m_Camera;
	private float m_fOrthSize;
	[SerializeField] private float m_AspectWidth = 800.0f;
	[SerializeField] private float m_AspectHeight = 480.0f;
	// Use this for initialization
	void Start () 
	{
		m_Camera = gameObject.GetComponent<Camera>();
		m_fOrthSize = m_Camera.orthographicSize;
		AdjustOrthographicSize();
	}

	void AdjustOrthographicSize()
	{
		float fWAspect = (float)Screen.width / m_AspectWidth;
		float fHAspect = (float)Screen.height / m_AspectHeight;
		// A screen narrower than the reference aspect grows the size to keep the full reference
		// width visible. For an 800x600 screen, fW=1 and fH=1.25, so the size becomes
		// m_fOrthSize*1.25. Otherwise the original size is restored.
		if(fWAspect < fHAspect)
		{
			m_Camera.orthographicSize = m_fOrthSize * fHAspect / fWAspect;
		}
		else
		{
			m_Camera.orthographicSize = m_fOrthSize;
		}
	}
	// Update is called once per frame
	void Update () 
	{
		// Re-run every frame so resolution or rotation changes apply.
		AdjustOrthographicSize();
	}
}
