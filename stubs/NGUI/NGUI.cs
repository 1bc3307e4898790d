// Stand-in for the NGUI toolkit (not NGUI itself): the widgets and helpers the app's scripts
// call, holding the state they set. With no renderer, nothing is drawn; a host reads the state.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour {
	/// <summary>
	/// The nearest UIRect above this one.
	/// </summary>
	public UIRect parent {
		get {
			for (Transform t = transform.parent; t != null; t = t.parent) {
				UIRect rect = t.GetComponent<UIRect>();
				if (rect != null) {
					return rect;
				}
			}
			return null;
		}
	}
}

public class UIWidget : UIRect {
	public Color color = Color.white;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
}

public class UITexture : UIWidget {
}

public class UIButton : MonoBehaviour {
	public Color defaultColor = Color.white;
}

public class UIScrollView : MonoBehaviour {
}

public class UISlider : MonoBehaviour {
	public float value;
}

public class UIToggle : MonoBehaviour {
	/// <summary>
	/// What the scene wires to the toggle; run when its value changes.
	/// </summary>
	public List<EventDelegate> onChange = new List<EventDelegate>();
	private bool m_value;

	public bool value {
		get { return m_value; }
		set {
			if (m_value != value) {
				m_value = value;
				foreach (EventDelegate callback in onChange) {
					callback.Execute();
				}
			}
		}
	}
}

/// <summary>
/// Lays its children out in a column, in child order.
/// </summary>
public class UIGrid : MonoBehaviour {
	private const float CELL_HEIGHT = 100f;

	public List<Transform> GetChildList() {
		List<Transform> children = new List<Transform>();
		foreach (Transform child in transform) {
			children.Add(child);
		}
		return children;
	}

	public Transform GetChild(int index) {
		return GetChildList()[index];
	}

	public void AddChild(Transform trans) {
		trans.parent = transform;
	}

	public bool RemoveChild(Transform t) {
		if (t.parent != transform) {
			return false;
		}
		t.parent = null;
		return true;
	}

	public void Reposition() {
		List<Transform> children = GetChildList();
		for (int i = 0; i < children.Count; i++) {
			children[i].localPosition = new Vector3(0, -i * CELL_HEIGHT, 0);
		}
	}
}

public static class NGUITools {
	public static void SetActive(GameObject go, bool state) {
		go.SetActive(state);
	}
}

public class EventDelegate {
	private readonly System.Action m_callback;

	public EventDelegate(System.Action callback) {
		m_callback = callback;
	}

	public void Execute() {
		m_callback();
	}
}
