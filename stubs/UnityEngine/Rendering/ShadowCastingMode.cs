// Engine stand-in for ShadowCastingMode: whether a renderer casts shadows.
namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off = 0, On = 1 }
}
