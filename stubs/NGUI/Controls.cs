// Stand-in for the NGUI controls: UIButtonColor, UIButton, UIButtonMessage, UISlider, UIInput.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	GameObject mTweenTarget;
	// The object whose colour the button tints; NGUI falls back to the button's own object.
	public GameObject tweenTarget
	{
		get { return mTweenTarget != null ? mTweenTarget : gameObject; }
		set { mTweenTarget = value; }
	}
}

public class UIButton : UIButtonColor
{
	// NGUI disables the button's collider, so a disabled button receives no click.
	public bool isEnabled = true;

	// Tinting only; nothing is drawn.
	public void UpdateColor(bool shouldBeEnabled, bool immediate) { }
}

// Forwards the click (or the press or release, by trigger) to target's functionName, passing the
// button's object to methods that take one.
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnPress, OnRelease }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	public void OnClick() { if (trigger == Trigger.OnClick) Send(); }

	public void OnPress(bool isPressed)
	{
		if (trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) Send();
	}

	void Send()
	{
		GameObject t = target != null ? target : gameObject;
		if (!string.IsNullOrEmpty(functionName))
			t.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

// When its value changes, sends functionName(float value) to eventReceiver.
public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	float mValue = 1f;
	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, mValue, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIInput : MonoBehaviour { }
