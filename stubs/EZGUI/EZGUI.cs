// Stand-in for the EZ GUI kit (SpriteManager 2 sprites and controls), global namespace as in the
// kit. Controls take the device's touches (UnityEngine.TouchScreen): a tap sends PRESS then TAP
// to the input delegates, a slide sets the value and sends DRAG, a drag drops a draggable control
// on a target.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public struct POINTER_INFO {
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, MOVE_OFF, RELEASE_OFF, DRAG };

	public INPUT_EVENT evt;
	public IUIObject targetObj;
}

public enum EZDragDropEvent { Begin, Update, DragEnter, DragExit, Dropped, Cancelled, CancelDone };

public struct EZDragDropParams {
	public EZDragDropEvent evt;
	public IUIObject dragObj;
}

public interface IUIObject {
	GameObject gameObject { get; }
	Transform transform { get; }
}

public interface IUIListObject : IUIObject {
}

public abstract class SpriteBase : MonoBehaviour {
	// The animation names, in index order (set by the layout).
	public string[] animations = new string[0];
	protected int curAnim;

	public int CurAnimIndex { get { return curAnim; } }
}

public abstract class AutoSpriteBase : SpriteBase {
	public void PlayAnim(int index) {
		curAnim = index;
	}

	// An unknown name leaves the sprite as it is.
	public void PlayAnim(string name) {
		int index = System.Array.IndexOf(animations, name);
		if (index >= 0) curAnim = index;
	}
}

public class PackedSprite : AutoSpriteBase, IScreenPicture {
	string IScreenPicture.Picture { get { return curAnim < animations.Length ? animations[curAnim] : curAnim.ToString(); } }
}

public abstract class AutoSpriteControlBase : AutoSpriteBase, IUIObject, ITouchTarget {
	readonly List<EZInputDelegate> inputDelegates = new List<EZInputDelegate>();
	bool dragging;

	public bool IsDraggable { get; set; }
	public bool IsDragging { get { return dragging; } }

	public void AddInputDelegate(EZInputDelegate del) {
		inputDelegates.Add(del);
	}

	internal void Send(POINTER_INFO.INPUT_EVENT evt) {
		POINTER_INFO ptr = new POINTER_INFO { evt = evt, targetObj = this };
		foreach (EZInputDelegate del in inputDelegates.ToList()) del(ref ptr);
	}

	public void CancelDrag() {
		dragging = false;
	}

	public virtual bool Tap() {
		Send(POINTER_INFO.INPUT_EVENT.PRESS);
		Send(POINTER_INFO.INPUT_EVENT.TAP);
		return true;
	}

	// The drop target's handlers get CancelDone with the dragged object, then the dragged
	// object's own handlers; a target without one (or none) only ends the drag. As in Unity,
	// an object made inactive on the way gets no message.
	public bool Drag(string targetName) {
		if (!IsDraggable) return false;
		Send(POINTER_INFO.INPUT_EVENT.PRESS);
		GameObject target = GameObject.Find(targetName);
		dragging = true;
		DragDrop(gameObject, EZDragDropEvent.Begin);
		Send(POINTER_INFO.INPUT_EVENT.DRAG);
		if (dragging && target != null) DragDrop(target, EZDragDropEvent.CancelDone);
		dragging = false;
		DragDrop(gameObject, EZDragDropEvent.CancelDone);
		return true;
	}

	void DragDrop(GameObject receiver, EZDragDropEvent evt) {
		if (!receiver.activeInHierarchy) return;
		EZDragDropParams parms = new EZDragDropParams { evt = evt, dragObj = this };
		foreach (MonoBehaviour b in receiver.GetComponents<MonoBehaviour>().ToList()) {
			System.Reflection.MethodInfo m = Engine.FindMethod(b.GetType(), "OnEZDragDrop");
			if (m != null) m.Invoke(b, new object[] { parms });
		}
	}

	public virtual bool Slide(float value) {
		return false;
	}
}

public class UIButton : AutoSpriteControlBase {
}

public class UIRadioBtn : AutoSpriteControlBase {
}

public class UIStateToggleBtn : AutoSpriteControlBase {
	// The state names, in order (set by the layout).
	public string[] states = { "Active", "DeActive" };
	int state;

	public string StateName { get { return states[state]; } }

	public void SetState(int s) {
		state = s;
	}

	public void SetToggleState(string stateName) {
		int index = System.Array.IndexOf(states, stateName);
		if (index >= 0) state = index;
	}

	public override bool Tap() {
		state = (state + 1) % states.Length;
		return base.Tap();
	}
}

public class UISlider : AutoSpriteControlBase {
	public float Value { get; set; }

	public override bool Slide(float value) {
		Value = System.Math.Max(0f, System.Math.Min(1f, value));
		Send(POINTER_INFO.INPUT_EVENT.DRAG);
		return true;
	}
}

public class SpriteText : MonoBehaviour, IScreenText {
	// Public as the kit's serialized text, so copies of a layout keep it.
	public string text = "";

	public float maxWidth;
	public bool Password { get; set; }

	public string Text { get { return text; } set { text = TouchScreen.Changed(this, text, value); } }
}

// Rows are clones of a prefab, children of the list, named by the caller.
public class UIScrollList : MonoBehaviour, IUIObject {
	class Row : IUIListObject {
		public GameObject gameObject { get; set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	readonly List<Row> rows = new List<Row>();

	public int Count { get { return rows.Count; } }

	public IUIListObject CreateItem(GameObject prefab) {
		GameObject go = (GameObject)Instantiate(prefab);
		go.name = prefab.name;
		go.transform.parent = transform;
		Row row = new Row { gameObject = go };
		rows.Add(row);
		return row;
	}

	public IUIListObject GetItem(int index) {
		return rows[index];
	}

	public void RemoveItem(int index, bool destroy, bool doEasing) {
		GameObject go = rows[index].gameObject;
		rows.RemoveAt(index);
		if (destroy) Destroy(go);
		else go.transform.parent = null;
	}

	public void ClearList(bool destroy) {
		while (rows.Count > 0) RemoveItem(0, destroy, false);
	}
}
