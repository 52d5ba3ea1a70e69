/*
 * Moves the object's local position along a straight line from from to to as UITweener advances
 * the factor. Begin starts from the current local position.
 */
using UnityEngine;

// Tween the object's position.
[AddComponentMenu("NGUI/Tween/Position")]
public class TweenPosition : UITweener
{
	public Vector3 from;

	public Vector3 to;

	private Transform mTrans;

	public Transform cachedTransform
	{
		get
		{
			if (this.mTrans == null)
			{
				this.mTrans = base.transform;
			}
			return this.mTrans;
		}
	}

	public Vector3 position
	{
		get
		{
			return this.cachedTransform.localPosition;
		}
		set
		{
			this.cachedTransform.localPosition = value;
		}
	}

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // The position is local, relative to the parent: factor 0.25 between (0,0,0) and (4,0,0)
        // gives (1,0,0).
        this.cachedTransform.localPosition = this.from * (1f - factor) + this.to * factor;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tweenPosition = UITweener.Begin<TweenPosition>(go, duration);
		tweenPosition.from = tweenPosition.position;
		tweenPosition.to = pos;
		// A zero or negative duration snaps to pos and disables the tween.
		if (duration <= 0f)
		{
			tweenPosition.Sample(1f, true);
			tweenPosition.enabled = false;
		}
		return tweenPosition;
	}
}
