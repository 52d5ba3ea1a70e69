/*
 * Fades an AudioSource's volume linearly from from to to as UITweener advances the factor. Begin
 * starts from the current volume.
 */
using UnityEngine;

// Tween the volume.
[AddComponentMenu("NGUI/Tween/Volume")]
public class TweenVolume : UITweener
{
	public float from;

	/// <summary>
	/// The target defaults to full volume.
	/// </summary>
	public float to = 1f;

	private AudioSource mSource;

	/// <summary>
	/// Looks first on this object and then in its children. If no AudioSource is found, it logs an
	/// error, disables this component and returns null.
	/// </summary>
	public AudioSource audioSource
	{
		get
		{
			if (this.mSource == null)
			{
				this.mSource = base.GetComponent<AudioSource>();
				if (this.mSource == null)
				{
					this.mSource = base.GetComponentInChildren<AudioSource>();
					if (this.mSource == null)
					{
						Debug.LogError("TweenVolume needs an AudioSource to work with", this);
						base.enabled = false;
					}
				}
			}
			return this.mSource;
		}
	}

	public float volume
	{
		get
		{
			return this.audioSource.volume;
		}
		set
		{
			this.audioSource.volume = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		this.volume = this.from * (1f - factor) + this.to * factor;
		// The source is disabled once the volume is 0.01 or lower. This reads mSource directly,
		// which relies on the volume setter above having already resolved it.
		this.mSource.enabled = (this.mSource.volume > 0.01f);
	}

	public static TweenVolume Begin(GameObject go, float duration, float targetVolume)
	{
		TweenVolume tweenVolume = UITweener.Begin<TweenVolume>(go, duration);
		tweenVolume.from = tweenVolume.volume;
		tweenVolume.to = targetVolume;
		// A zero or negative duration sets targetVolume at once and disables the tween.
		if (duration <= 0f)
		{
			tweenVolume.Sample(1f, true);
			tweenVolume.enabled = false;
		}
		return tweenVolume;
	}
}
