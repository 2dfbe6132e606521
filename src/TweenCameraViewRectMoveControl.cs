/*
 * Drives an array of view-rect tween nodes on one camera. Awake resolves the camera and
 * initialises every node with it. Play starts all nodes, and each frame Update advances only the
 * nodes still playing. After that it enables or disables the camera depending on whether its
 * normalized rect is still on screen. Playback ends once no node reports playing.
 */
using UnityEngine;

public class TweenCameraViewRectMoveControl : MonoBehaviour 
{
	[SerializeField]
	private Camera m_Camera;
	[SerializeField]
	private TweenCameraViewRectMoveNode[] m_ArrNode;

	private bool m_nIsPlaying;

	void Awake()
	{
		if(m_Camera == null)
		{
			m_Camera = this.gameObject.GetComponent<Camera>();
		}
		if(m_Camera == null)
		{
			Debug.Log("TweenCameraViewRectMoveControl Awake, Can Not Get Camera , GameObject = "+ this.gameObject.name);
		}
		for(int i = 0 ; i < m_ArrNode.Length ; i++)
		{
			// Runs even when no camera was found, passing null to each node.
			m_ArrNode[i].InitNode(m_Camera);
		}
	}

	public void Play()
	{
		m_nIsPlaying = true;
		for(int i = 0 ; i < m_ArrNode.Length ; i++)
		{
			m_ArrNode[i].Play();
		}
	}

	void CheckCameraScreenPositionOutOfViewFrustum()
	{
		// The rect is normalized 0–1. For example, x = 0.995 lies past the right edge and width =
		// 0.005 is too thin, so either one disables the camera.
		if(m_Camera.rect.x > 0.99 ||
		   m_Camera.rect.x + m_Camera.rect.width < 0.01 ||
		   m_Camera.rect.y > 0.99 ||
		   m_Camera.rect.y + m_Camera.rect.height < 0.01 ||
		   m_Camera.rect.height < 0.01  ||
		   m_Camera.rect.width < 0.01 )
		{
			m_Camera.enabled = false;
		}
		else
		{
			m_Camera.enabled = true;
		}

	}
	
	// Update is called once per frame
	void Update () 
	{
		// The A key restarts playback from any state.
		if(Input.GetKeyDown(KeyCode.A))
		{
			Play();
		}
		if(!m_nIsPlaying)
		{

			return;
		}

		bool hasPlaying = false;
		for(int i = 0 ; i < m_ArrNode.Length ; i++)
		{
			if(!m_ArrNode[i].IsPlayering)
			{
				continue;
			}
			m_ArrNode[i].DoUpdate();

			// Checked after DoUpdate, so a node that finishes this frame does not keep playback
			// alive.
			if(!hasPlaying)
			{
				if(m_ArrNode[i].IsPlayering)
				{
					hasPlaying = true;
				}
			}
		}
		CheckCameraScreenPositionOutOfViewFrustum();
		if(!hasPlaying)
		{
			m_nIsPlaying = false;;
		}
	}





}
