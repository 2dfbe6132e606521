/*
 * Plain settable holder for a type id, two prefabs, an item offset and a page size, with no
 * behaviour of its own.
 */
using UnityEngine;

public class DetailPrefabGroup
{
    public byte TypeId { get; set; }
    public GameObject ColTitlePrefab { get; set; }
    public GameObject ItemPrefab { get; set; }
    public float ItemOffset { get; set; }
    public byte PageSize { get; set; }
}
