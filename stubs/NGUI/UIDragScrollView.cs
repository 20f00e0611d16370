// Stand-in for NGUI (UIDragScrollView): lets dragging an item scroll its list; only switched on and off here.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
