// Stand-in for the NGUI UI library: the widgets, button message and tweener base that the game's
// menus use. Nothing is drawn; labels keep their text, sprites their colour, sliders their value.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

// A click sends functionName to target (or to this object), with this object as the argument.
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		(target != null ? target : gameObject).SendMessage(functionName, gameObject);
	}
}

// Runs its factor from 0 to 1 over duration (unscaled time), sampling each frame, then disables itself.
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1;
	float factor;

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.factor = 0;
		comp.enabled = true;
		return comp;
	}

	void Update()
	{
		factor = duration > 0 ? Mathf.Clamp01(factor + Time.unscaledDeltaTime / duration) : 1;
		Sample(factor, factor >= 1);
		if (factor >= 1) enabled = false;
	}

	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(factor, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}
