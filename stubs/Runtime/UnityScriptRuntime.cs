// Stand-in for the UnityScript runtime helpers: UnityScript.Lang.UnityBuiltins and
// UnityScript.Lang.UnityRuntimeServices.
using System;
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value, CultureInfo.InvariantCulture); }
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj)
		{
			return obj as IEnumerator ?? ((IEnumerable)obj).GetEnumerator();
		}

		public static Type GetTypeOf(object obj) { return obj == null ? null : obj.GetType(); }

		// UnityScript writes a changed value-type loop variable back into the collection. The game
		// only loops over Hashtable keys and hands each key back unchanged, so there is nothing to
		// write.
		public static void Update(IEnumerator e, object value) { }
	}
}
