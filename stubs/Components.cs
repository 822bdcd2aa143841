// Stand-in for the Unity engine: the components and assets that the scripts touch, kept as plain values.
// The Animator keeps its parameters and the current state's name; no state machine, clip, sound or render runs.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

	public class AnimatorControllerParameter
	{
		public string name;
		public AnimatorControllerParameterType type;
		internal float number;
		internal bool flag;
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	public class Avatar : Object { }

	public class Animator : Behaviour
	{
		readonly List<AnimatorControllerParameter> parameters = new List<AnimatorControllerParameter>();
		string state = "";
		public Avatar avatar;
		public bool applyRootMotion;
		public Vector3 lookAtPosition;
		public float lookAtWeight;

		public int parameterCount { get { return parameters.Count; } }
		public AnimatorControllerParameter GetParameter(int index) { return parameters[index]; }

		/// <summary>
		/// Setting an undeclared parameter creates it here with the setter's type, unlike Unity,
		/// which only logs a warning that the parameter does not exist.
		/// </summary>
		AnimatorControllerParameter Param(string name, AnimatorControllerParameterType type)
		{
			var p = parameters.Find(x => x.name == name);
			if (p == null) parameters.Add(p = new AnimatorControllerParameter { name = name, type = type });
			return p;
		}

		public void SetTrigger(string name) { Param(name, AnimatorControllerParameterType.Trigger).flag = true; }
		public void ResetTrigger(string name) { Param(name, AnimatorControllerParameterType.Trigger).flag = false; }
		public void SetBool(string name, bool value) { Param(name, AnimatorControllerParameterType.Bool).flag = value; }
		public void SetFloat(string name, float value) { Param(name, AnimatorControllerParameterType.Float).number = value; }
		public void SetInteger(string name, int value) { Param(name, AnimatorControllerParameterType.Int).number = value; }
		public bool GetBool(string name) { var p = parameters.Find(x => x.name == name); return p != null && p.flag; }
		public float GetFloat(string name) { var p = parameters.Find(x => x.name == name); return p == null ? 0f : p.number; }
		public int GetInteger(string name) { return (int)GetFloat(name); }

		/// <summary>
		/// Play only records the state name; no StateMachineBehaviour gets OnStateEnter or
		/// OnStateExit here, unlike Unity.
		/// </summary>
		public void Play(string stateName) { state = stateName; }
		/// <summary>
		/// layerIndex is ignored, so every layer reports the one recorded state.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
		/// <summary>
		/// Rebind does nothing here, unlike Unity, which rebinds the animated properties.
		/// </summary>
		public void Rebind() { }
		public void SetLookAtPosition(Vector3 position) { lookAtPosition = position; }
		public void SetLookAtWeight(float weight, float bodyWeight, float headWeight) { lookAtWeight = weight; }
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main
		{
			get { foreach (var c in allCameras) if (c.CompareTag("MainCamera")) return c; return null; }
		}

		public static Camera[] allCameras
		{
			get { return System.Array.FindAll(FindObjectsOfType<Camera>(), c => c.enabled); }
		}

		/// <summary>A pinhole projection of the point on the screen, z being its depth.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = Screen.height / 2f / (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			float z = p.z == 0f ? 1e-5f : p.z;
			return new Vector3(Screen.width / 2f + p.x * f / z, Screen.height / 2f + p.y * f / z, p.z);
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		float end;
		/// <summary>Plays to the clip's end; a clip with no length, or none, plays until stopped.</summary>
		public bool isPlaying { get { return Time.unscaledTime < end; } }
		public void Play() { end = clip != null && clip.length > 0f ? Time.unscaledTime + clip.length : float.PositiveInfinity; }
		public void Stop() { end = 0f; }
	}

	public class Sprite : Object { }
	public class Material : Object { }

	public class AnimationClip : Object
	{
		public float length;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];
		public Transform rootBone;
	}

	public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
	}

	public class Collider : Component { }

	public class LensFlare : Behaviour
	{
		public float brightness;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}
}
