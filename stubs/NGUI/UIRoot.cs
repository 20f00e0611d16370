// Stand-in for NGUI (UIRoot): marks the top of a UI hierarchy; nothing is scaled here.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
