using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sound on the audio_manager object of cs_main. Sounds come from the AudioSources under this
/// object and under the patch objects a scene loads (each game's patch_music, the lobby theme,
/// Monopoly's audio): a source named "bgm_N" is background music number N, any other source is
/// the effect of that name. One music plays at a time (a special music can stand in for it);
/// effects play by name. Sound on/off is kept in PlayerPrefs "Sound" (0 = off).
/// </summary>
public class cs_audio_manager : MonoBehaviour
{
    public enum bgm_index
    {
        BGM_3 = 3,
        BGM_4 = 4,
        BGM_12 = 12,
    }

    /// <summary>
    /// Music numbers of the classic slots.
    /// </summary>
    public enum MUSIC_TYPE
    {
        FS_BG_MUSIC = 4,
    }

    /// <summary>
    /// Music numbers of the video slots: base game, free spins (feature) and bonus game.
    /// </summary>
    public const int BackgroundMusic_NORMAL = 3;
    public const int BackgroundMusic_FEATURE = 4;
    public const int BackgroundMusic_BONUS = 6;

    private const string MUSIC_PREFIX = "bgm_";
    private const string PATCH_BASE = "base";
    private const string PATCH_GAME = "game";
    private const string PATCH_LOBBY = "lobby";
    private const string PATCH_MONOPOLY = "monopoly";
    private const float FADE_SPEED = 2f;

    private class Patch
    {
        public GameObject root;
        public bool owned;
        public Dictionary<int, AudioClip> music = new Dictionary<int, AudioClip>();
        public Dictionary<string, AudioSource> effects = new Dictionary<string, AudioSource>();
    }

    private Dictionary<string, Patch> _patches = new Dictionary<string, Patch>();
    private Dictionary<string, AudioSource> _bound = new Dictionary<string, AudioSource>();

    private AudioSource _musicSource;
    private AudioSource _multiSource;
    private bool _isOn = true;
    private int _currentMusic = -1;
    private int _specialMusic = -1;
    private bool _musicOpen = true;
    private bool _musicFade;
    private float _musicLevel = 1f;
    private float _musicScale = 1f;
    private float _musicVolume = 1f;
    private float _effectVolume = 1f;

    public bool isOn { get { return _isOn; } }

    public void init()
    {
        _musicSource = gameObject.AddComponent<AudioSource>();
        _musicSource.loop = true;
        _musicSource.playOnAwake = false;
        _multiSource = gameObject.AddComponent<AudioSource>();
        _multiSource.playOnAwake = false;
        _isOn = PlayerPrefs.GetInt("Sound", -1) != 0;
        Register(PATCH_BASE, gameObject, false);
    }

    void Update()
    {
        float target = _musicOpen ? 1f : 0f;
        if (_musicLevel != target)
        {
            _musicLevel = _musicFade ? Mathf.MoveTowards(_musicLevel, target, FADE_SPEED * Time.deltaTime) : target;
            ApplyMusicVolume();
        }
    }

    #region patches

    /// <summary>
    /// Adds the sounds under obj as a patch; a patch of the same key is replaced.
    /// </summary>
    private void Register(string key, GameObject obj, bool instantiate)
    {
        Unload(key, false);
        if (obj == null)
        {
            return;
        }
        Patch patch = new Patch();
        patch.owned = instantiate;
        patch.root = instantiate ? (GameObject)Instantiate(obj) : obj;
        if (instantiate)
        {
            patch.root.transform.parent = transform;
        }
        foreach (AudioSource src in patch.root.GetComponentsInChildren<AudioSource>(true))
        {
            if (src == _musicSource || src == _multiSource)
            {
                continue;
            }
            string name = src.gameObject.name;
            int index;
            if (name.StartsWith(MUSIC_PREFIX) && int.TryParse(name.Substring(MUSIC_PREFIX.Length), out index))
            {
                patch.music[index] = src.clip;
            }
            else
            {
                src.playOnAwake = false;
                patch.effects[name] = src;
            }
        }
        _patches[key] = patch;
    }

    private void Unload(string key, bool immediate)
    {
        Patch patch;
        if (!_patches.TryGetValue(key, out patch))
        {
            return;
        }
        _patches.Remove(key);
        foreach (AudioSource src in patch.effects.Values)
        {
            if (src != null)
            {
                src.Stop();
            }
        }
        List<string> unbind = new List<string>();
        foreach (KeyValuePair<string, AudioSource> pair in _bound)
        {
            if (pair.Value == null || patch.effects.ContainsValue(pair.Value))
            {
                unbind.Add(pair.Key);
            }
        }
        foreach (string name in unbind)
        {
            _bound.Remove(name);
        }
        if (patch.owned && patch.root != null)
        {
            if (immediate)
            {
                DestroyImmediate(patch.root);
            }
            else
            {
                Destroy(patch.root);
            }
        }
    }

    public void loadPatchData(GameObject patch) { Register(PATCH_GAME, patch, true); }
    public void loadPatchDataSuperEight(GameObject patch) { Register(PATCH_GAME, patch, true); }
    public void loadPatchDataNineSquare(GameObject patch) { Register(PATCH_GAME, patch, true); }
    public void loadPatchDataNineSquareGoldenPig(GameObject patch) { Register(PATCH_GAME, patch, true); }
    public void loadPatchDataFishHunter(GameObject patch) { Register(PATCH_GAME, patch, true); }
    public void loadPatchDataBingo(GameObject patch) { Register(PATCH_GAME, patch, true); }
    public void loadPatchDataHorseracing(GameObject patch) { Register(PATCH_GAME, patch, true); }
    public void loadPatchDataFH2(GameObject patch) { Register(PATCH_GAME, patch, true); }
    public void LoadPatchDataMonopoly(GameObject patch) { Register(PATCH_MONOPOLY, patch, true); }

    /// <summary>
    /// The lobby theme is already placed in the lobby scene, so its sounds are used where they are.
    /// </summary>
    public void loadPatchDataLobby(GameObject lobbyTheme) { Register(PATCH_LOBBY, lobbyTheme, false); }

    public void unloadPatchData() { Unload(PATCH_GAME, false); }
    public void unloadPatchDataImmediate() { Unload(PATCH_GAME, true); }
    public void unloadSuperEightData() { Unload(PATCH_GAME, false); }
    public void unloadMonopolyPatchData() { Unload(PATCH_MONOPOLY, false); }
    public void unloadPatchDataLobby() { Unload(PATCH_LOBBY, false); }

    #endregion

    #region effects

    private AudioSource FindEffect(string name)
    {
        AudioSource src;
        if (_bound.TryGetValue(name, out src) && src != null)
        {
            return src;
        }
        // Later patches (the scene's) win over the resident ones.
        foreach (string key in new[] { PATCH_MONOPOLY, PATCH_GAME, PATCH_LOBBY, PATCH_BASE })
        {
            Patch patch;
            if (_patches.TryGetValue(key, out patch) && patch.effects.TryGetValue(name, out src) && src != null)
            {
                return src;
            }
        }
        return null;
    }

    /// <summary>
    /// Ties an effect name to the AudioSource named so under go (or go's own, or at path under
    /// go); with no object the loaded patches are searched.
    /// </summary>
    public void bindSound(string name, GameObject go = null, string path = "")
    {
        AudioSource src = null;
        if (go != null)
        {
            Transform root = string.IsNullOrEmpty(path) ? go.transform : go.transform.Find(path);
            if (root != null)
            {
                foreach (AudioSource s in root.GetComponentsInChildren<AudioSource>(true))
                {
                    if (s.gameObject.name == name)
                    {
                        src = s;
                        break;
                    }
                }
                if (src == null)
                {
                    src = root.GetComponentInChildren<AudioSource>(true);
                }
            }
        }
        else
        {
            _bound.Remove(name);
            src = FindEffect(name);
        }
        if (src != null)
        {
            src.playOnAwake = false;
            _bound[name] = src;
        }
        else if (GameConfig.DEBUG)
        {
            Debug.LogWarning("[audio] no sound to bind: " + name);
        }
    }

    public bool hasSound(string name)
    {
        return FindEffect(name) != null;
    }

    public AudioClip getAudioClip(string name)
    {
        AudioSource src = FindEffect(name);
        return src != null ? src.clip : null;
    }

    public void playEffectSound(string name, bool loop = false)
    {
        if (!_isOn)
        {
            return;
        }
        AudioSource src = FindEffect(name);
        if (src == null)
        {
            return;
        }
        src.loop = loop;
        src.volume = _effectVolume;
        src.Play();
    }

    public void stopEffectSound(string name)
    {
        AudioSource src = FindEffect(name);
        if (src != null)
        {
            src.Stop();
        }
    }

    /// <summary>
    /// Plays the effect once on a shared channel, so it may overlap itself.
    /// </summary>
    public void PlayEffectSoundMultichannel(string name)
    {
        AudioClip clip = getAudioClip(name);
        if (_isOn && clip != null)
        {
            _multiSource.PlayOneShot(clip, _effectVolume);
        }
    }

    #endregion

    #region music

    private AudioClip FindMusic(int index)
    {
        foreach (string key in new[] { PATCH_MONOPOLY, PATCH_GAME, PATCH_LOBBY, PATCH_BASE })
        {
            Patch patch;
            AudioClip clip;
            if (_patches.TryGetValue(key, out patch) && patch.music.TryGetValue(index, out clip) && clip != null)
            {
                return clip;
            }
        }
        return null;
    }

    public bool hasMusic(int index)
    {
        return FindMusic(index) != null;
    }

    public void playBGMusic(int index)
    {
        _currentMusic = index;
        PlayMusic(_specialMusic >= 0 ? _specialMusic : index);
    }

    private void PlayMusic(int index)
    {
        AudioClip clip = FindMusic(index);
        if (clip == null)
        {
            return;
        }
        _musicSource.clip = clip;
        _musicSource.loop = true;
        ApplyMusicVolume();
        if (_isOn)
        {
            _musicSource.Play();
        }
    }

    /// <summary>
    /// A music number (e.g. a tournament bonus) that replaces the normal music until cleared
    /// with -1.
    /// </summary>
    public void setSpecialBGMusic(int index)
    {
        if (_specialMusic == index)
        {
            return;
        }
        _specialMusic = index;
        int play = index >= 0 ? index : _currentMusic;
        if (play >= 0)
        {
            PlayMusic(play);
        }
    }

    public void breakMusic()
    {
        _musicSource.Stop();
        _currentMusic = -1;
    }

    /// <summary>
    /// Silences the music (e.g. under a win sound) without stopping it; fade lowers it gradually.
    /// </summary>
    public void closeBGMusicVol(bool fade = false)
    {
        _musicOpen = false;
        _musicFade = fade;
    }

    public void openBGMusicVol(bool fade = false)
    {
        _musicOpen = true;
        _musicFade = fade;
    }

    public void setCurrentBGMusicVolume(float volume)
    {
        _musicScale = volume;
        ApplyMusicVolume();
    }

    private void ApplyMusicVolume()
    {
        _musicSource.volume = _musicVolume * _musicScale * _musicLevel;
    }

    public void playLobbyBGBGMMusic()
    {
        playBGMusic((int)GameConfig.Audio.OPENING);
    }

    /// <summary>
    /// Stops the lobby theme's own sounds when a game starts over it.
    /// </summary>
    public void CloseNGUILobbyBGBGM()
    {
        Patch patch;
        if (_patches.TryGetValue(PATCH_LOBBY, out patch))
        {
            foreach (AudioSource src in patch.effects.Values)
            {
                if (src != null)
                {
                    src.Stop();
                }
            }
        }
    }

    /// <summary>
    /// Monopoly plays its music lower so its many effects stay clear.
    /// </summary>
    public void AdjustMonopolyVolume()
    {
        setCurrentBGMusicVolume(0.8f);
    }

    #endregion

    public void on()
    {
        _isOn = true;
        if (_musicSource.clip != null)
        {
            _musicSource.Play();
        }
    }

    /// <summary>
    /// Stops all sound; music starts again on on().
    /// </summary>
    public void off()
    {
        _isOn = false;
        _musicSource.Stop();
        foreach (Patch patch in _patches.Values)
        {
            foreach (AudioSource src in patch.effects.Values)
            {
                if (src != null)
                {
                    src.Stop();
                }
            }
        }
        foreach (AudioSource src in _bound.Values)
        {
            if (src != null)
            {
                src.Stop();
            }
        }
    }
}
