using UnityEngine;

/// <summary>
/// Missing from the first commit and written from its callers: the wedding hall's create panel,
/// which its room type list hands to each type cell.
/// </summary>
public class WeddingHallUI_Create : MonoBehaviour
{
}
