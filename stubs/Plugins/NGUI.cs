// Stands in for NGUI (Tasharen's UI package): the members the game's scripts call, keeping state, no drawing.
using UnityEngine;
using System.Collections.Generic;

public class UIPanel : MonoBehaviour {
	float mAlpha = 1f;
	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

public class UILabel : MonoBehaviour {
	public string text = "";
}

// Lays its active children out in a column, one cellHeight apart, in child order.
public class UIGrid : MonoBehaviour {
	public float cellHeight;

	void Start () {
		Reposition();
	}

	public void Reposition () {
		int row = 0;
		for (int i = 0; i < transform.childCount; i++) {
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			t.localPosition = new Vector3(0f, -cellHeight * row++, t.localPosition.z);
		}
	}
}

// Its children are the items; Recenter moves this object so the centred one sits at the parent's origin.
public class UICenterOnChild : MonoBehaviour {
	public List<GameObject> items = new List<GameObject>();
	public string centeredObjectName = "";
	public GameObject mCenteredObject;

	void Start () {
		if (items.Count == 0) updateTable();
		else Recenter();
	}

	public void Recenter () {
		if ((mCenteredObject == null || !items.Contains(mCenteredObject)) && items.Count > 0)
			mCenteredObject = items[0];
		if (mCenteredObject == null) return;
		centeredObjectName = mCenteredObject.name;
		transform.localPosition = -mCenteredObject.transform.localPosition;
	}

	public void updateTable () {
		items.Clear();
		for (int i = 0; i < transform.childCount; i++)
			items.Add(transform.GetChild(i).gameObject);
		Recenter();
	}
}

public class UIButtonKeys : MonoBehaviour {
	public UIButtonKeys selectOnUp;
	public UIButtonKeys selectOnDown;
}

// While allowInput is true, Up/Down move the selection through the selected object's UIButtonKeys
// and Return sends it OnClick; only one UICamera (the first alive) handles the keys.
public class UICamera : MonoBehaviour {
	public static GameObject selectedObject;
	public static bool allowInput = true;
	static UICamera handler;

	void Update () {
		if (handler == null || !handler.enabled || !handler.gameObject.activeInHierarchy) handler = this;
		if (handler != this || !allowInput || selectedObject == null) return;
		UIButtonKeys keys = selectedObject.GetComponent<UIButtonKeys>();
		if (keys != null) {
			if (Input.GetKeyDown(KeyCode.UpArrow) && keys.selectOnUp != null) selectedObject = keys.selectOnUp.gameObject;
			else if (Input.GetKeyDown(KeyCode.DownArrow) && keys.selectOnDown != null) selectedObject = keys.selectOnDown.gameObject;
		}
		if (Input.GetKeyDown(KeyCode.Return)) selectedObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	// stand-in's own: the host's click
	public static void Click (GameObject go) {
		if (!allowInput || go == null) return;
		selectedObject = go;
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}

// A click sends functionName to target.
public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	void OnClick () {
		target.SendMessage(functionName);
	}
}

// The chosen item shows on textLabel; an item the user picks is also sent, as functionName's argument, to eventReceiver.
public class UIPopupList : MonoBehaviour {
	public List<string> items = new List<string>();
	public string selection = "";
	public UILabel textLabel;
	public GameObject eventReceiver;
	public string functionName;

	public void setSelection (int index) {
		if (index < 0 || index >= items.Count) return;
		selection = items[index];
		if (textLabel != null) textLabel.text = selection;
	}

	// stand-in's own: the host's pick of an item in the open list (ignored while UICamera.allowInput is off)
	public void Choose (string item) {
		if (!UICamera.allowInput || !items.Contains(item)) return;
		setSelection(items.IndexOf(item));
		if (eventReceiver != null) eventReceiver.SendMessage(functionName, selection);
	}
}
