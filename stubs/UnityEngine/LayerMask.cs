// Stands in for UnityEngine.LayerMask: a bit mask of layers, and the project's layer names.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask m) { return m.m_Mask; }
		public static implicit operator LayerMask(int v) { LayerMask m; m.m_Mask = v; return m; }

		// Built-in layers, then the names the game's code asks for. "IgnoreRaycast" is the code's
		// spelling of the built-in layer that raycasts skip.
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> {
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "IgnoreRaycast", 2 }, { "Water", 4 },
			{ "Player", 8 }, { "Enemy", 9 }, { "Hostage", 10 }, { "Item", 11 }, { "Floor", 12 },
			{ "Weapon", 13 }, { "PlayerWeapon", 14 }, { "StageWeapon", 15 }, { "DefenseWeapon", 16 },
			{ "RangeTarget", 17 }, { "DeadObject", 18 }, { "Machine", 19 },
		};

		public static int NameToLayer(string layerName)
		{
			int l;
			return layerName != null && layers.TryGetValue(layerName, out l) ? l : -1;
		}
	}
}
