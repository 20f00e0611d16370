// Stand-in for the UnityEngine.UI namespace: two scripts name it in a using directive and use
// nothing from it; the namespace needs one type to exist.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour { }
}
