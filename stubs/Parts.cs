// Unity 的替身（声音、动画、渲染、摄像机、寻路、输入和场景加载的简单部件）：只含 src/、example 和 tests 用到的成员，其余略去
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		double until;
		// 声音按真实时间播放，暂停游戏也不停
		public bool isPlaying => clip && Time.real < until;
		public void Play () => until = Time.real + clip.length;
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume = 1)
		{
			var go = new GameObject ("One shot audio");
			go.transform.position = position;
			var source = go.AddComponent<AudioSource> ();
			source.clip = clip;
			source.Play ();
			Object.Destroy (go, clip.length);
		}
	}

	public class Animator : Behaviour
	{
		readonly HashSet<string> triggers = new HashSet<string> ();
		public void SetTrigger (string name) => triggers.Add (name);
		/// <summary>
		/// Triggers are never cleared here, and GetBool reports them. Unity's GetBool reads bool
		/// parameters only, and a trigger is reset once a transition consumes it.
		/// </summary>
		public bool GetBool (string name) => triggers.Contains (name);
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
		public Bounds bounds => new Bounds (transform.position, transform.lossyScale);
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 800 by 600, where Unity reports the real window size.
		/// </summary>
		public static int width => 800;
		public static int height => 600;
	}

	// 针孔摄像机：视野 60 度，屏幕大小固定
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera main => FindObjectsOfType<Camera> ().FirstOrDefault (c => c.tag == "MainCamera");
		public static Camera current { get; private set; }
		float Tan => (float)System.Math.Tan (fieldOfView * System.Math.PI / 360);
		public Ray ScreenPointToRay (Vector3 pos)
		{
			float h = Screen.height / 2f;
			return new Ray (transform.position, transform.rotation * new Vector3 ((pos.x - Screen.width / 2f) / h * Tan, (pos.y - h) / h * Tan, 1));
		}
		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 l = Quaternion.Inverse (transform.rotation) * (position - transform.position);
			float h = Screen.height / 2f;
			return new Vector3 (Screen.width / 2f + l.x / l.z / Tan * h, h + l.y / l.z / Tan * h, l.z);
		}
		// 每帧的渲染：每个摄像机前方的 Renderer 收到 OnWillRenderObject
		internal static void Render ()
		{
			foreach (var cam in FindObjectsOfType<Camera> ()) {
				current = cam;
				foreach (var r in FindObjectsOfType<Renderer> ())
					if (cam.WorldToScreenPoint (r.transform.position).z > 0) Engine.SendAll (r.gameObject, "OnWillRenderObject");
			}
			current = null;
		}
	}

	public enum KeyCode { A = 97, D = 100, E = 101, Q = 113, S = 115, W = 119 }

	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		static readonly bool[] held = new bool[3], down = new bool[3];
		static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static Vector3 mousePosition { get; set; }
		public static bool GetKey (KeyCode key) => keys.Contains (key);
		public static bool GetMouseButton (int button) => held[button];
		public static bool GetMouseButtonDown (int button) => down[button];
		/// <summary>
		/// An axis that was never set reads 0 here; Unity throws ArgumentException for an axis name
		/// not defined in the Input Manager.
		/// </summary>
		public static float GetAxis (string axisName) => axes.TryGetValue (axisName, out float v) ? v : 0;
		// 替身专用：example 以此输入玩家的操作
		public static void SetKey (KeyCode key, bool pressed)
		{
			if (pressed) keys.Add (key); else keys.Remove (key);
		}
		public static void SetMouseButton (int button, bool pressed)
		{
			down[button] = pressed && !held[button];
			held[button] = pressed;
		}
		public static void SetAxis (string axisName, float value) => axes[axisName] = value;
		internal static void EndFrame ()
		{
			System.Array.Clear (down);
			axes.Clear ();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// 在帧末销毁一切，再搭建该序号的场景
		public static void LoadScene (int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
	}
}

namespace UnityEngine.AI
{
	// 每帧以 speed 径直走向目的地，到了就停
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3? destination;
		public bool SetDestination (Vector3 target)
		{
			destination = target;
			return true;
		}
		void Update ()
		{
			if (destination is Vector3 d) transform.position = Vector3.MoveTowards (transform.position, d, speed * Time.deltaTime);
		}
	}
}
