// Engine stand-in for Image: a coloured UI picture.
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
	}
}
