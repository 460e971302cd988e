/*
 * Keeps one persistent sound player across scenes: a looping BGM source plus a fixed pool of SE
 * sources, all added to its own object in Awake. Clips are chosen by name from the serialized BGM
 * and SE lists. Update reapplies each list entry's volume to whichever source holds that clip, or
 * sets zero while muted. Duplicates made by scene loads destroy themselves, so all calls go
 * through the first instance.
 */
using System;
using UnityEngine;

[Serializable]
public class BGM
{
  [SerializeField]
  private AudioClip clip;
  [MyRange(0.0f, 1f)]
  public float volume = 1f;

  public AudioClip Clip {
    get { return clip != null ? clip : null; }
  }
}

[Serializable]
public class SE
{
  [SerializeField]
  private AudioClip clip;
  [MyRange(0.0f, 1f)]
  public float volume = 1f;

  public AudioClip Clip {
    get { return clip != null ? clip : null; }
  }
}

public class SoundManager : Singleton<SoundManager> {

  // BGMをミュートにするか
  public bool bgm_mute = false;

  // SEをミュートにするか
  public bool se_mute = false;

  // BGMのリスト
  [SerializeField]
  private BGM[] bgm_list;

  // SEのリスト
  [SerializeField]
  private SE[] se_list;

  // BGMにアタッチされているオーディオソース
  private AudioSource bgm_source;

  // SEにアタッチされているオーディオソース
  private AudioSource[] se_source;
  /// <summary>
  /// Size of the SE pool; it is read only in Awake, so changing it later has no effect.
  /// </summary>
  public int se_source_num = 5;
	
  // Awakeはインスタンスの生成時に呼ばれる。この場合、SoundManagerが生成された時。
  // 詳しくは「Singleton」で調べてみてください。
  private void Awake() {
    // インスタンスが一つしかないかを確認する。
    if(this != SoundManager.Instance) {
      // Any second copy, for example from reloading a scene that contains one, removes its whole
      // object.
      Destroy(this.gameObject);
      return;
    }else {
      // シーンを移動してもデストロイしない。
      DontDestroyOnLoad(this.gameObject);
    }

    // すべてのGameObjectにAudioListenerがアタッチされるTransformにBGM用に新しくAudioSourceコンポーネントを追加する。
    this.bgm_source = this.gameObject.AddComponent<AudioSource>();
    this.bgm_source.loop = true;

    // se_source_numの数だけAudioSourceコンポーネントを作成する。
    this.se_source = new AudioSource[this.se_source_num];
    for(int i = 0; i < this.se_source.Length; i++) {
      this.se_source[i] = this.gameObject.AddComponent<AudioSource>();
    }
  }

  void Start () {
  }
	
  // Update is called once per frame
  void Update () {
    // BGMの処理
    if(this.bgm_mute == true) {
      this.bgm_source.volume = 0f;
    } else {
      // Matching is by clip reference, so a source playing a clip that is not in the list keeps
      // its last volume.
      foreach(BGM bgm in this.bgm_list) {
        if(this.bgm_source.clip == bgm.Clip) {
          this.bgm_source.volume = bgm.volume;
          break;
        }
      }
    }

    // SEの処理
    if(this.se_mute == true) {
      foreach(AudioSource se in this.se_source) {
        se.volume = 0f;
      }
    } else {
      foreach(SE se in this.se_list) {
        foreach(AudioSource source in this.se_source) {
          if(source.clip == se.Clip) {
            source.volume = se.volume;
          }
        }
      }
    }
  }

  // BGM再生
  public void PlayBGM(string arg_name, bool arg_loop = true) {
    // すでに再生されているBGMを再度再生させない。
    if(this.bgm_source.clip != null && this.bgm_source.clip.name == arg_name) {
      if(this.bgm_source.isPlaying == true) {
        return;
      }
    }
		
    foreach(BGM bgm in this.bgm_list) {
      if(bgm.Clip.name == arg_name) {
        // BGMならスタートする。
        this.bgm_source.Stop();
        this.bgm_source.loop = arg_loop;    // ループするかどうか
        this.bgm_source.clip = bgm.Clip;
        this.bgm_source.Play();
        return; // ここでreturn
      }
    }
    // 見つからない場合は警告を出す。
    Debug.LogWarning("BGMName \"" + arg_name + "\" Not Found");
  }

  // BGM一時停止
  public void PauseBGM() {
    this.bgm_source.Pause();
  }
	
  // BGM停止
  public void StopBGM() {
    this.bgm_source.Stop();
  }
	
  // SE再生
  public void PlaySE(string arg_name) {
    // すでに読み込まれているSEがあればそれを再生する。
    foreach(AudioSource source in this.se_source) {
      if(source.clip != null && source.clip.name == arg_name) {
        source.Play();
        return;
      }
    }

    // 鳴っていた場合は再生しない。
    foreach(AudioSource source in this.se_source) {
      if(source.isPlaying == false) {
        foreach(SE se in this.se_list) {
          if(se.Clip.name == arg_name) {
            source.clip = se.Clip;
            source.Play();
            return;
          }
        }
      }
    }
    // 鳴ってない場合は警告を出す。
    Debug.LogWarning("SEName \"" + arg_name + "\" Not Found");
  }

  // SEが再生されているかどうか
  public bool IsPlaySE(string arg_name) {
    // Reports only the first source holding the clip.
    foreach(AudioSource source in this.se_source) {
      if(source.clip != null && source.clip.name == arg_name) {
        return source.isPlaying;
      }
    }
    return false;
  }

  // SE停止
  public void StopSE(string arg_name) {
    foreach(AudioSource source in this.se_source) {
      if(source.clip != null && source.clip.name == arg_name) {
        source.Stop();
      }
    }
  }

  // 鳴っているすべてのSEを停止
  public void StopAllSE() {
    foreach(AudioSource source in this.se_source) {
      source.Stop();
    }
  }
}
