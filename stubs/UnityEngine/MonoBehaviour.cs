// Stand-in for UnityEngine's MonoBehaviour: the script base class. EngineHost calls its
// Awake/OnEnable/Start/Update/... by name; coroutines are stepped by EngineHost each frame.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;
		public bool useGUILayout = true;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this };
			if (destroyed || !gameObject.activeInHierarchy) { co.done = true; return co; }
			co.stack.Push(routine);
			EngineHost.coroutines.Add(co);
			co.Advance();
			return co;
		}
	}
}
