// Engine stand-in for LayerMask: the project's layer names (the engine's built-ins plus the game's).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
			{ "Building", 8 }, { "Character", 9 },
		};

		/// <summary>One bit for each layer in the mask.</summary>
		public int value { get; set; }

		/// <summary>The layer's index, -1 for a name the project does not define.</summary>
		public static int NameToLayer(string layerName) => layerName != null && layers.TryGetValue(layerName, out int i) ? i : -1;
	}
}
