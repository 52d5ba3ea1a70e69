using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sound categories with separate on/off switches.
/// </summary>
public enum SourceType  {

	Bg,//背景
	
	Fx,//特效

}

public class ZSound : MonoBehaviour {

	public AudioSource sourcePre;

	public List<AudioSource> haveSource = new List<AudioSource>();

	public List<ZAudioClip> haveClip = new List<ZAudioClip>();

	public bool closeSound = false;

	/// <summary>
	/// -1 means not loaded yet; GetSourceState reads PlayerPrefs once and caches the result.
	/// </summary>
	protected int bgState = -1;//-1:表示未设定，从列表读取 ；0:关闭背景;1:打开背景

	protected int fxState = -1;//-1:表示未设定，从列表读取 ；0:关闭音效;1:打开音效

	/// <summary>
	/// Setting this to 0 mutes every new PlaySound call, whatever the bg and fx switches say.
	/// </summary>
	protected int stopIndext=1;//0:暂时停止所有音乐

	/// <summary>
	/// Static handle to the most recently woken instance; a second ZSound in the scene replaces it.
	/// </summary>
	public static ZSound zSound;

	// Use this for initialization
	void Awake () {

		zSound = this;

		// A hidden template source that GetAudioSource clones, so clones share its parent and
		// position.
		GameObject sourceObject = new GameObject ();

		sourceObject.name = "SourcePre";

		sourceObject.transform.parent = transform;

		sourceObject.transform.localPosition = new Vector3(0,0,0);

		sourcePre = sourceObject.AddComponent<AudioSource> ();
	
	}

	void Start(){


	}

	/// <summary>
	/// 播放音乐，优先加载已加载过音乐，没有则加载并播放
	/// </summary>
	/// <returns>The sound.</returns>
	/// <param name="Name">音频名.</param>
	/// <param name="IsLoop">是否循环.</param>
	/// <param name="StateType">声音类型，背景、音效.</param>
	/// <param name="Path">音频资源文件地址.</param>
	public float PlaySound(string Name,bool IsLoop,SourceType  StateType,string Path ){

		// Called for the side effect of loading the saved switch before the checks below.
		GetSourceState (StateType);

		// A source is taken even when the clip is muted or missing, so it is left holding this
		// loop flag. A looping sound takes the looping source already there, so one background
		// track plays at a time.
		AudioSource audioSource = IsLoop ? haveSource.Find (s => s.loop) : null;

		if (audioSource == null) {

			audioSource = GetAudioSource ();

		}

		audioSource.loop = IsLoop;

		ZAudioClip audioClip=new ZAudioClip();

		// Clips are cached by name; a hit skips Resources.Load.
		for (int i = 0; i < haveClip.Count; i++) {

			audioClip=haveClip[i];

			if(audioClip.name==Name){

				audioSource.clip=audioClip.clip;

				if ((StateType == SourceType.Bg && bgState==0)||(StateType == SourceType.Fx && fxState==0)||(stopIndext==0)) {

					return 0;

				} else {

					audioSource.Play ();

					return audioClip.clip.length;

				}
			}
			
		}

		audioClip.name=Name;

		// Path and Name are joined as-is, so Path needs its own trailing separator.
		Object ob = 	Resources.Load (Path + Name);

		if (ob != null) {

			audioClip.clip=(AudioClip)ob;

			haveClip.Add(audioClip);

			if(audioClip.name==Name){
				
				audioSource.clip=audioClip.clip;
				
				if ((StateType == SourceType.Bg && bgState==0)||(StateType == SourceType.Fx && fxState==0)||(stopIndext==0)) {
				
					return 0;
				
				} else {
				
					audioSource.Play ();
				
					return audioClip.clip.length;
				
				}
			}
			
		}

		return 0;

	}

	/// <summary>
	/// 获取一个未播放的AudioSource ,如果没有则创建一个新的
	/// </summary>
	/// <returns>The audio source.</returns>
	public AudioSource GetAudioSource(){

		for (int i = 0; i < haveSource.Count; i++) {

			// Looping sources are kept for background music; a non-looping source is reused once it
			// has stopped playing.
			if(!haveSource[i].loop&&!haveSource[i].isPlaying){

				return haveSource[i];

			}

		}

		AudioSource audioSource = Instantiate (sourcePre) as AudioSource;

		audioSource.transform.parent = sourcePre.transform.parent;

		audioSource.transform.position = sourcePre.transform.position;

		audioSource.playOnAwake = false;

		haveSource.Add (audioSource);

		return audioSource;

	}
		

	/// <summary>
	/// 设置声音状态
	/// </summary>
	/// <param name="StateType">声音类型，背景、音效.</param>
	/// <param name="SourceState">音效状态   0:关闭  1:开启.</param>
	public void SetSourceState(SourceType StateType,int SourceState){

		switch (StateType) {

			case SourceType.Bg:
			
			bgState=SourceState;

			PlayerPrefs.SetInt("bgState",SourceState);
			break;

			case SourceType.Fx:

			fxState=SourceState;

			PlayerPrefs.SetInt("fxState",SourceState);
			break;

		}

		// Turning either switch off stops every playing source, music and effects alike; turning
		// one on restarts only looping sources, and only while background sound is on.
		switch (SourceState) {

			case 0:

				StopSound ();

				break;

			case 1:

				PlayeSound ();

				break;
		}

	}


	/// <summary>
	/// 继续播放被暂停的声音List<AudioSource
	/// </summary>
	/// <param name="StateSource">State source.</param>
	void PlaySound(List<AudioSource> StateSource){

		for (int i = 0; i < StateSource.Count; i++) {

			StateSource[i].Play();

		}

	}

	//暂停声音

	/// <summary>
	/// 暂停声音List<AudioSource
	/// </summary>
	/// <param name="StateSource">State source.</param>
	void PauseSound(List<AudioSource> StateSource){

		for (int i = 0; i < StateSource.Count; i++) {
			
			StateSource[i].Pause();
			
		}

	}

	/// <summary>
	/// 停止正在播放的声音
	/// </summary>
	public void StopSound(){
		
		for (int i = 0; i < haveSource.Count; i++) {
			
			if (haveSource[i].isPlaying) {

				haveSource[i].Stop();

			}

		}
		
	}


	/// <summary>
	/// 根据声音名称停止正在播放的声音
	/// </summary>
	/// <param name="Name">声音名称.</param>
	public void StopSound(string Name){

		for (int i = 0; i < haveSource.Count; i++) {

			if(haveSource[i].clip!=null&&haveSource[i].clip.name==Name){

				haveSource[i].Stop();
				
			}

		}

	}


	/// <summary>
	/// 播放声音
	/// </summary>
	public void PlayeSound(){

		for (int i = 0; i < haveSource.Count; i++) {

			// Only looping sources are restarted, so one-shot effects are never replayed, and not while
			// background sound is off.
			if(haveSource[i].loop&&GetSourceState(SourceType.Bg)!=0){
				
				haveSource[i].Play();

			}

		}

	}

	/// <summary>
	/// 根据音效名称播放声音
	/// </summary>
	/// <param name="Name">Name.</param>
	public void PlaySound(string Name){

		for (int i = 0; i < haveSource.Count; i++) {

			if(haveSource[i].clip!=null&&haveSource[i].clip.name==Name){
			
				 haveSource[i].Play();
			
			}

		}

	}

	/// <summary>
	/// 获取声音是否开启  0:关闭  1:开启 -1 :读取未加载的音频信息
	/// </summary>
	/// <returns>The source state.</returns>
	/// <param name="StateType">State type.</param>
	public int GetSourceState(SourceType StateType){
		
		switch (StateType) {

		case SourceType.Bg:

			if(bgState==-1){

				bgState=GetPrefs("bgState",1);

			}

			return bgState;

		case SourceType.Fx:

			if(fxState==-1){
				
				fxState=GetPrefs("fxState",1);
				
			}
			
			return fxState;

		}

		return -1;

	}

	/// <summary>
	/// 设置关闭所有声音
	/// </summary>
	/// <param name="State">State.</param>
	public  void SetSoundState(int State){

	}

	/// <summary>
	/// Stores Default on first read so the key exists afterwards.
	/// </summary>
	public int GetPrefs(string State,int Default){

		if (PlayerPrefs.HasKey (State)) {

			return PlayerPrefs.GetInt (State);
			
		} else {

			PlayerPrefs.SetInt (State, Default);

			return Default;

		}

	}

}
