// Stand-in for UnityEngine's legacy Animation and the Animator (Mecanim): clips and controllers are
// art and stay blank; both hold their parameters, speed, layer weights and what was last asked for.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationBlendMode { Blend, Additive }
	public enum QueueMode { CompleteOthers, PlayNow }
	public enum AnimatorCullingMode { AlwaysAnimate, BasedOnRenderers }

	public class AnimationClip : Object { }
	public class RuntimeAnimatorController : Object { }

	public class AnimationState : TrackedReference
	{
		public string name { get; set; }
		public float length { get; set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
	}

	// A clip plays for its length (blank clips have none, so they end at once).
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		AnimationState playing;
		float playStart;

		public WrapMode wrapMode;

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in states)
					if (s.name == name) return s;
				var added = new AnimationState { name = name };
				states.Add(added);
				return added;
			}
		}

		public bool isPlaying
		{
			get { return playing != null && (Time.time - playStart) * System.Math.Abs(playing.speed) < playing.length; }
		}

		public bool Play() { return states.Count > 0 && Play(states[0].name); }
		public bool Play(string animation)
		{
			playing = this[animation];
			playStart = Time.time;
			return true;
		}
		public void Stop() { playing = null; }

		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		internal override void OnCloned()
		{
			var copies = new List<AnimationState>();
			foreach (AnimationState s in states)
				copies.Add(new AnimationState { name = s.name, length = s.length, speed = s.speed, time = s.time });
			states = copies;
			playing = null;
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public float length { get { return 0f; } }
		public bool loop { get { return false; } }
		// Full names are "Layer.State"; the blank controller knows states by parameter name.
		public bool IsName(string name)
		{
			return state != null && (name == state || name.EndsWith("." + state));
		}
	}

	public struct AnimatorTransitionInfo
	{
		public float normalizedTime { get { return 0f; } }
	}

	// The state a layer reports is the last bool parameter set true.
	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		List<float> layerWeights = new List<float>();
		string state;

		public AnimatorCullingMode cullingMode;
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;
		// The controller's layers are art; the host sets how many there are.
		public int layerCount = 1;

		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
			if (value) state = name;
		}
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetVector(string name, Vector3 value) { parameters[name] = value; }
		public void SetLayerWeight(int layerIndex, float weight)
		{
			while (layerWeights.Count <= layerIndex) layerWeights.Add(0f);
			layerWeights[layerIndex] = weight;
		}
		public void SetLookAtPosition(Vector3 lookAtPosition) { }
		public void SetLookAtWeight(float weight) { }
		public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight) { }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
		public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) { return new AnimatorTransitionInfo(); }

		internal override void OnCloned()
		{
			parameters = new Dictionary<string, object>(parameters);
			layerWeights = new List<float>(layerWeights);
		}
	}
}
