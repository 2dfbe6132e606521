/*
 * Holds references to a drag panel, a grid, a shift offset and a prefab; its lifecycle methods are
 * empty, so it only carries these references.
 */
using UnityEngine;

public class LuckyToFlip_PreviewList : MonoBehaviour
{
    [SerializeField] private UIDraggablePanel m_DragPanel;
    [SerializeField] private UISimpleGrid m_DragGrid;
    [SerializeField] private Vector3 m_ShiftOffset = Vector3.zero;
    [SerializeField] private GameObject m_Prefab;

    void OnCreated()
    {

    }

    void Start()
    {

    }

	// Update is called once per frame
	void Update () 
    {

	}
}
