/*
 * Pools sound-effect objects by name and plays background music. InitSound, run from Awake,
 * instantiates each sound prefab from Resources, registers one inactive copy per name and loads
 * two background tracks. PlaySound reuses the first pooled copy that is inactive or idle, and
 * grows the pool by cloning the first entry when all copies are busy. The _effSound and _bgSound
 * flags are refreshed from PlayerPrefs by UpdateEffSound and UpdateBGSound; they gate effect
 * playback and background play.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    /// <summary>
    /// Index 0 is BackIdle and index 1 is BackWar, in the order InitSound adds them.
    /// </summary>
    private List<SoundEffect> _bgSoundList = new List<SoundEffect>();
    /// <summary>
    /// Maps a sound name to its pool of copies; each list's first entry is the template that
    /// PlaySound clones.
    /// </summary>
    private Dictionary<string, List<SoundEffect>> _soundDic = new Dictionary<string, List<SoundEffect>>();

    private PlayerData _data;

    private bool _bgSound = true;
    private bool _effSound = true;

    public void AddSound(string str, SoundEffect sound)
    {
        // Only the first registration of a name creates its pool; later calls with the same name
        // add nothing.
        if(false == _soundDic.ContainsKey(str))
        {
            _soundDic.Add(str, new List<SoundEffect>());
            _soundDic[str].Add(sound);
            // Registered copies start inactive so PlaySound's first pass can claim them.
            sound.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Stops and deactivates every pooled effect copy; the tracks in _bgSoundList are not touched.
    /// </summary>
    public void AllStop()
    {
        foreach(KeyValuePair<string, List<SoundEffect>> temp in _soundDic)
        {
            for(int i = 0; i < temp.Value.Count; i++)
            {
                _soundDic[temp.Key][i].Sound.Stop();
                _soundDic[temp.Key][i].gameObject.SetActive(false);
            }
        }
    }

    public void StopSound(string str)
    {
        if(_soundDic.ContainsKey(str))
        {
            for(int i = 0; i < _soundDic[str].Count; i++)
            {
                _soundDic[str][i].Sound.Stop();
                _soundDic[str][i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Stops only the pooled copy whose GameObject is obj, such as one returned earlier by
    /// PlaySound.
    /// </summary>
    public void StopSound(string str, GameObject obj)
    {
        if(_soundDic.ContainsKey(str))
        {
            for(int i = 0; i < _soundDic[str].Count; i++)
            {
                if(_soundDic[str][i].gameObject == obj)
                {
                    _soundDic[str][i].Sound.Stop();
                    _soundDic[str][i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Returns the GameObject used for the sound, or null when effects are off or the name is not
    /// registered.
    /// </summary>
    public GameObject PlaySound(string str)
    {
        if(_effSound == false)
        {
            return null;
        }

        if(_soundDic.ContainsKey(str))
        {
            for(int i = 0; i < _soundDic[str].Count; i++)
            {
                // An inactive copy is only activated, with no Play call; an active copy that has
                // stopped playing is restarted with Play.
                if(_soundDic[str][i].gameObject.activeSelf == false)
                {
                    _soundDic[str][i].gameObject.SetActive(true);
                    return _soundDic[str][i].gameObject;
                }
                else
                {
                    if(_soundDic[str][i].Sound.isPlaying == false)
                    {
                        _soundDic[str][i].Sound.Play();
                        return _soundDic[str][i].gameObject;
                    }
                }
            }
            // All copies are busy: e.g. with two copies both playing, a third is cloned from index
            // 0, added to the pool and returned.
            GameObject temp = Instantiate(_soundDic[str][0].gameObject);
            _soundDic[str].Add(temp.GetComponent<SoundEffect>());
            return temp;
        }

        return null;
    }

    private void Awake()
    {
        // InitSound calls go through Singleton<SoundManager>.Instance, which resolves to this
        // object when it is the only SoundManager in the scene.
        InitSound();
    }

    public void InitSound()
    {
        Singleton<SoundManager>.Instance.AddSound("SummonUnit", (Instantiate(Resources.Load("Sound/SummonUnit")) as GameObject).GetComponent<SoundEffect>());
        Singleton<SoundManager>.Instance.AddSound("WindAttack", (Instantiate(Resources.Load("Sound/WindAttack")) as GameObject).GetComponent<SoundEffect>());
        Singleton<SoundManager>.Instance.AddSound("DropIce", (Instantiate(Resources.Load("Sound/DropIce")) as GameObject).GetComponent<SoundEffect>());
        Singleton<SoundManager>.Instance.AddSound("Earthquake", (Instantiate(Resources.Load("Sound/Earthquake")) as GameObject).GetComponent<SoundEffect>());
        Singleton<SoundManager>.Instance.AddSound("LeafAttack", (Instantiate(Resources.Load("Sound/LeafAttack")) as GameObject).GetComponent<SoundEffect>());
        Singleton<SoundManager>.Instance.AddSound("ShadowAttack", (Instantiate(Resources.Load("Sound/ShadowAttack")) as GameObject).GetComponent<SoundEffect>());
        Singleton<SoundManager>.Instance.AddSound("DropFire", (Instantiate(Resources.Load("Sound/DropFire")) as GameObject).GetComponent<SoundEffect>());
        Singleton<SoundManager>.Instance.AddSound("DropLightning", (Instantiate(Resources.Load("Sound/DropLightning")) as GameObject).GetComponent<SoundEffect>());
        Singleton<SoundManager>.Instance.AddSound("ChainLightning", (Instantiate(Resources.Load("Sound/ChainLightning")) as GameObject).GetComponent<SoundEffect>());

        Singleton<SoundManager>.Instance.AddSound("ShadowLoop", (Instantiate(Resources.Load("Sound/ShadowLoop")) as GameObject).GetComponent<SoundEffect>());
        Singleton<SoundManager>.Instance.AddSound("FireLoop", (Instantiate(Resources.Load("Sound/FireLoop")) as GameObject).GetComponent<SoundEffect>());
        Singleton<SoundManager>.Instance.AddSound("WindLoop", (Instantiate(Resources.Load("Sound/WindLoop")) as GameObject).GetComponent<SoundEffect>());
        Singleton<SoundManager>.Instance.AddSound("HolyAttack", (Instantiate(Resources.Load("Sound/HolyAttack")) as GameObject).GetComponent<SoundEffect>());

        Singleton<SoundManager>.Instance.AddSound("HitSound", (Instantiate(Resources.Load("Sound/HitSound")) as GameObject).GetComponent<SoundEffect>());
        Singleton<SoundManager>.Instance.AddSound("ArrowSound", (Instantiate(Resources.Load("Sound/ArrowSound")) as GameObject).GetComponent<SoundEffect>());
        Singleton<SoundManager>.Instance.AddSound("HeartSound", (Instantiate(Resources.Load("Sound/HeartSound")) as GameObject).GetComponent<SoundEffect>());
        Singleton<SoundManager>.Instance.AddSound("SuriSound", (Instantiate(Resources.Load("Sound/SuriSound")) as GameObject).GetComponent<SoundEffect>());
        // Background tracks live in a separate list, so PlaySound, StopSound and AllStop never
        // reach them.
        _bgSoundList.Add((Instantiate(Resources.Load("Sound/BackIdle")) as GameObject).GetComponent<SoundEffect>());
        _bgSoundList.Add((Instantiate(Resources.Load("Sound/BackWar")) as GameObject).GetComponent<SoundEffect>());

        // Both tracks are stopped right after creation; PlayBG later starts one by index.
        _bgSoundList[0].Sound.Stop();
        _bgSoundList[1].Sound.Stop();
    }

    /// <summary>
    /// number indexes _bgSoundList (0 idle, 1 war), and any other value throws; the track plays
    /// only while _bgSound is on.
    /// </summary>
    public void PlayBG(int number)
    {
        if(_bgSound == true)
        {
            _bgSoundList[number].Sound.Play();
        }
    }

    public void StopBG(int number)
    {
        _bgSoundList[number].Sound.Stop();
    }

    public void UpdateEffSound()
    {
        // A missing key reads as 0, so effects stay off until "EffectSound" is stored as 1; any
        // other value also turns them off.
        int value = 0;
        if(PlayerPrefs.HasKey("EffectSound"))
        {
            value = PlayerPrefs.GetInt("EffectSound");
        }

        _effSound = value == 1 ? true : false;
    }

    public void UpdateBGSound()
    {
        // The same rule applies to "BaseSound": only a stored 1 turns background music on.
        int value = 0;
        if (PlayerPrefs.HasKey("BaseSound"))
        {
            value = PlayerPrefs.GetInt("BaseSound");
        }

        _bgSound = value == 1 ? true : false;
        if(_bgSound == true)
        {
            // Turning music on resumes only the idle track, and only when MonsterManager reports
            // "IDLE" and the track is not already playing; turning it off stops both tracks.
            if (Singleton<MonsterManager>.Instance.GetStageState() == "IDLE")
            {
                if (_bgSoundList[0].Sound.isPlaying == false)
                {
                    _bgSoundList[0].Sound.Play();
                }
            }
        }
        else
        {
            StopBG(0);
            StopBG(1);
        }
    }
}
