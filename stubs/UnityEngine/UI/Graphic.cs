// Engine stand-in for Graphic: the base of drawn UI elements, holding their colour.
namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}
}
