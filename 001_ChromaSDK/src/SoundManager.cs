using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's music and sound effects. Sounds asked for by name come from sfxClips and
/// musicClips (matched by clip name). Each effect gets an AudioSource of its own, reused once it
/// has stopped. An effect plays at volume * sfxVolume * masterVolume; the music track plays at
/// the level given to PlayMusic (callers pass musicVolume) times masterVolume, and a change of
/// musicVolume moves the track to the new level. The three volumes are saved in PlayerPrefs
/// ("masterVolume", "musicVolume", "sfxVolume"). Fades run on unscaled time, like the audio.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;

	[Serializable]
	public class WeaponSfx
	{
		public WeaponClass weaponClass;
		public AudioClip[] clips;
	}

	[Serializable]
	public class ObstacleSfx
	{
		public ObstacleClass obstacleClass;
		public AudioClip[] clips;
	}

	public List<AudioClip> sfxClips = new List<AudioClip>();
	public List<AudioClip> musicClips = new List<AudioClip>();
	/// <summary>Impact sounds of each weapon class, used by the clash and obstacle hit sounds.</summary>
	public List<WeaponSfx> weaponImpactSfx = new List<WeaponSfx>();
	public List<ObstacleSfx> obstacleImpactSfx = new List<ObstacleSfx>();
	/// <summary>Played by QueueWarning when matchmaking finds a match.</summary>
	public AudioClip queueWarningSfx;

	class Sfx
	{
		public AudioSource source;
		public float volume, pitch, fadeTime, fadeElapsed;
	}

	readonly List<Sfx> _sfx = new List<Sfx>();
	float _sfxPitchScale = 1f;

	AudioSource _music, _oldMusic;
	float _musicLevel, _oldMusicStartVolume, _musicFadeTime, _musicFadeElapsed, _musicElapsed;
	Action _musicFinished;

	float _masterVolume = 1f, _musicVolume = 1f, _sfxVolume = 1f;

	public float masterVolume
	{
		get { return _masterVolume; }
		set { _masterVolume = Mathf.Clamp01(value); PlayerPrefs.SetFloat("masterVolume", _masterVolume); ApplySfxVolumes(); }
	}

	public float musicVolume
	{
		get { return _musicVolume; }
		set { _musicVolume = Mathf.Clamp01(value); _musicLevel = _musicVolume; PlayerPrefs.SetFloat("musicVolume", _musicVolume); }
	}

	public float sfxVolume
	{
		get { return _sfxVolume; }
		set { _sfxVolume = Mathf.Clamp01(value); PlayerPrefs.SetFloat("sfxVolume", _sfxVolume); ApplySfxVolumes(); }
	}

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		if (transform.parent == null)
			DontDestroyOnLoad(gameObject);
		_music = gameObject.AddComponent<AudioSource>();
		_oldMusic = gameObject.AddComponent<AudioSource>();
	}

	public void UpdateValuesFromPlayerPrefs()
	{
		_masterVolume = Mathf.Clamp01(PlayerPrefs.GetFloat("masterVolume", 1f));
		_musicVolume = Mathf.Clamp01(PlayerPrefs.GetFloat("musicVolume", 1f));
		_sfxVolume = Mathf.Clamp01(PlayerPrefs.GetFloat("sfxVolume", 1f));
		_musicLevel = _musicVolume;
		ApplySfxVolumes();
	}

	#region Effects

	AudioClip FindClip(List<AudioClip> clips, string clipName)
	{
		AudioClip clip = clips.Find(c => c != null && c.name == clipName);
		if (clip == null)
			Debug.LogWarning("SoundManager: no clip named " + clipName);
		return clip;
	}

	Sfx Play(float volume, AudioClip clip, bool loop, float pitch, float panStereo)
	{
		if (clip == null)
			return null;
		Sfx sfx = _sfx.Find(s => s.source != null && !s.source.isPlaying);
		if (sfx == null)
		{
			sfx = new Sfx { source = gameObject.AddComponent<AudioSource>() };
			_sfx.Add(sfx);
		}
		sfx.volume = volume;
		sfx.pitch = pitch;
		sfx.fadeTime = 0f;
		sfx.source.clip = clip;
		sfx.source.loop = loop;
		sfx.source.panStereo = panStereo;
		sfx.source.pitch = pitch * _sfxPitchScale;
		sfx.source.volume = volume * _sfxVolume * _masterVolume;
		sfx.source.Play();
		return sfx;
	}

	void ApplySfxVolumes()
	{
		foreach (Sfx s in _sfx)
			if (s.source != null && s.fadeTime <= 0f)
				s.source.volume = s.volume * _sfxVolume * _masterVolume;
	}

	public void PlaySingleSfx(float volume, bool loop, AudioClip clip, float lowPitch = 1, float highPitch = 1)
	{
		Play(volume, clip, loop, UnityEngine.Random.Range(lowPitch, highPitch), 0f);
	}

	public void PlaySingleSfx(float volume, bool loop, string clipName, float lowPitch = 1, float highPitch = 1)
	{
		PlaySingleSfx(volume, loop, FindClip(sfxClips, clipName), lowPitch, highPitch);
	}

	/// <summary>Each pitch step raises the pitch by a semitone.</summary>
	public void PlaySingleSfxWithPitch(float volume, AudioClip clip, int pitchStep)
	{
		Play(volume, clip, false, Mathf.Pow(2f, pitchStep / 12f), 0f);
	}

	/// <summary>Plays one of the clips, picked at random, at a random pitch in the range.</summary>
	public void RandomizeSfx(float volume, bool looped, float lowPitchVariation = 1, float highPitchVariation = 1, float panStereo = 0, params AudioClip[] clips)
	{
		if (clips == null || clips.Length == 0)
			return;
		AudioClip clip = clips[UnityEngine.Random.Range(0, clips.Length)];
		Play(volume, clip, looped, UnityEngine.Random.Range(lowPitchVariation, highPitchVariation), panStereo);
	}

	public void PlaySfxStereo(float volume, AudioClip clip, float panStereo, bool looped)
	{
		Play(volume, clip, looped, 1f, panStereo);
	}

	/// <summary>Plays an impact sound of each weapon class (once when both are the same).</summary>
	public void PlaySfxWepVsWep(float volume, WeaponClass a, WeaponClass b, float lowPitch = 1, float highPitch = 1)
	{
		WeaponSfx sa = weaponImpactSfx.Find(w => w.weaponClass == a);
		if (sa != null)
			RandomizeSfx(volume, false, lowPitch, highPitch, 0f, sa.clips);
		WeaponSfx sb = a != b ? weaponImpactSfx.Find(w => w.weaponClass == b) : null;
		if (sb != null)
			RandomizeSfx(volume, false, lowPitch, highPitch, 0f, sb.clips);
	}

	/// <summary>Plays the weapon's impact sound and the obstacle material's sound.</summary>
	public void PlaySfxWepVsObstacle(float volume, WeaponClass weapon, ObstacleClass obstacle, float lowPitch = 1, float highPitch = 1)
	{
		WeaponSfx w = weaponImpactSfx.Find(s => s.weaponClass == weapon);
		if (w != null)
			RandomizeSfx(volume, false, lowPitch, highPitch, 0f, w.clips);
		ObstacleSfx o = obstacleImpactSfx.Find(s => s.obstacleClass == obstacle);
		if (o != null)
			RandomizeSfx(volume, false, lowPitch, highPitch, 0f, o.clips);
	}

	public bool IsLoopingSfxPlaying(AudioClip clip)
	{
		return clip != null && _sfx.Exists(s => s.source != null && s.source.isPlaying && s.source.loop && s.source.clip == clip);
	}

	public bool IsLoopingSfxPlaying(string clipName)
	{
		return _sfx.Exists(s => s.source != null && s.source.isPlaying && s.source.loop && s.source.clip.name == clipName);
	}

	/// <summary>True while any effect source plays the clip, looping or not.</summary>
	public bool isSingleSfxPlaying(AudioClip clip)
	{
		return clip != null && _sfx.Exists(s => s.source != null && s.source.isPlaying && s.source.clip == clip);
	}

	public bool isSingleSfxPlaying(AudioClip[] clips)
	{
		return clips != null && Array.Exists(clips, c => isSingleSfxPlaying(c));
	}

	public void StopSfx(params AudioClip[] clips)
	{
		foreach (Sfx s in _sfx)
			if (s.source != null && s.source.isPlaying && Array.IndexOf(clips, s.source.clip) >= 0)
			{
				s.source.Stop();
				s.fadeTime = 0f;
			}
	}

	/// <summary>Fades every source playing the clip out over duration, then stops it.</summary>
	public void FadeSfx(AudioClip clip, float duration)
	{
		foreach (Sfx s in _sfx)
			if (s.source != null && s.source.isPlaying && s.source.clip == clip)
			{
				s.fadeTime = Mathf.Max(duration, 0.0001f);
				s.fadeElapsed = 0f;
			}
	}

	/// <summary>Scales the pitch of every effect, playing and to come (slow motion).</summary>
	public void ChangeAllSfxPitch(float pitch)
	{
		_sfxPitchScale = pitch;
		foreach (Sfx s in _sfx)
			if (s.source != null)
				s.source.pitch = s.pitch * pitch;
	}

	public void QueueWarning()
	{
		PlaySingleSfx(1f, false, queueWarningSfx);
	}

	#endregion

	#region Music

	/// <summary>
	/// Cross-fades from the current track to the named one over fadeTime. The same track already
	/// playing is kept. onFinished runs once, when the track has played to its end the first time
	/// (a looping track then goes on looping unless the callback changes the music).
	/// </summary>
	public void PlayMusic(float volume, string musicName, bool loop, float fadeTime, Action onFinished)
	{
		AudioClip clip = FindClip(musicClips, musicName);
		if (clip == null)
			return;
		_musicLevel = volume;
		_musicFinished = onFinished;
		if (_music.isPlaying && _music.clip == clip)
		{
			_music.loop = loop;
			return;
		}

		AudioSource old = _oldMusic;
		_oldMusic = _music;
		_music = old;
		_music.Stop();
		_oldMusicStartVolume = _oldMusic.volume;
		_musicFadeTime = fadeTime;
		_musicFadeElapsed = 0f;
		_musicElapsed = 0f;

		_music.clip = clip;
		_music.loop = loop;
		_music.volume = fadeTime > 0f ? 0f : volume * _masterVolume;
		_music.Play();
	}

	public void StopMusic()
	{
		_music.Stop();
		_oldMusic.Stop();
		_musicFinished = null;
	}

	#endregion

	void Update()
	{
		if (instance != this)
			return;
		float dt = Time.unscaledDeltaTime;

		foreach (Sfx s in _sfx)
		{
			if (s.fadeTime <= 0f || s.source == null)
				continue;
			s.fadeElapsed += dt;
			float k = Mathf.Clamp01(1f - s.fadeElapsed / s.fadeTime);
			s.source.volume = s.volume * _sfxVolume * _masterVolume * k;
			if (k <= 0f)
			{
				s.source.Stop();
				s.fadeTime = 0f;
			}
		}

		_musicFadeElapsed += dt;
		float fade = _musicFadeTime > 0f ? Mathf.Clamp01(_musicFadeElapsed / _musicFadeTime) : 1f;
		if (_music.isPlaying)
			_music.volume = _musicLevel * _masterVolume * fade;
		if (_oldMusic.isPlaying)
		{
			_oldMusic.volume = _oldMusicStartVolume * (1f - fade);
			if (fade >= 1f)
				_oldMusic.Stop();
		}

		if (_musicFinished != null && _music.clip != null)
		{
			_musicElapsed += _music.isPlaying ? dt * _music.pitch : 0f;
			if (_musicElapsed >= _music.clip.length || !_music.isPlaying)
			{
				Action done = _musicFinished;
				_musicFinished = null;
				done();
			}
		}
	}
}
