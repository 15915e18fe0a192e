// Unity 的替身（UnityEngine.UI、EventSystems 与 Events）：只含 src/、example 和 tests 用到的成员，其余略去
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		event UnityAction calls;
		public void AddListener (UnityAction call) => calls += call;
		public void Invoke () => calls?.Invoke ();
	}
}

namespace UnityEngine.UI
{
	// 替身专用：rect 是它在屏幕上的矩形，指针据此命中
	public class Graphic : Behaviour
	{
		public Rect rect;
	}

	public class Image : Graphic { }

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent ();
	}
}

namespace UnityEngine.EventSystems
{
	public struct RaycastResult
	{
		public GameObject gameObject;
	}

	public class PointerEventData
	{
		public Vector2 position;
		public PointerEventData (EventSystem eventSystem) { }
	}

	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current => FindObjectsOfType<EventSystem> ().FirstOrDefault ();

		// 最上层的图形在前：子在父之上，后来的在先前的之上
		public void RaycastAll (PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear ();
			foreach (var g in FindObjectsOfType<Graphic> ().Reverse ())
				if (g.enabled && g.rect.Contains (eventData.position)) raycastResults.Add (new RaycastResult { gameObject = g.gameObject });
		}
		List<RaycastResult> UnderPointer ()
		{
			var list = new List<RaycastResult> ();
			RaycastAll (new PointerEventData (this) { position = new Vector2 (Input.mousePosition.x, Input.mousePosition.y) }, list);
			return list;
		}
		public bool IsPointerOverGameObject () => UnderPointer ().Count > 0;

		// 左键按下时，触发最上层图形处或其上方的按钮
		void Update ()
		{
			var hits = UnderPointer ();
			if (!Input.GetMouseButtonDown (0) || hits.Count == 0) return;
			for (var t = hits[0].gameObject.transform; t != null; t = t.parent) {
				var button = t.GetComponent<Button> ();
				if (button == null) continue;
				if (button.interactable) button.onClick.Invoke ();
				return;
			}
		}
	}
}
