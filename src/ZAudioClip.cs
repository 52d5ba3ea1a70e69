using UnityEngine;

/// <summary>
/// A loaded sound and its name. A struct: ZSound.PlaySound reuses one local and renames it for a new clip.
/// </summary>
[System.Serializable]
public struct ZAudioClip {
	public string name;
	public AudioClip clip;
}
