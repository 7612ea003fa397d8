using UnityEngine;
using FMODUnity;

/// <summary>
/// Level-2 boss music: it sits disabled until the boss room enables it, starts its FMOD event then,
/// and stops it when its object is turned off.
/// </summary>
public class MusicBossLvl2 : MonoBehaviour
{
    public string musicEvent = "event:/Music/BossLvl2";
    private FMOD.Studio.EventInstance music;

    void OnEnable()
    {
        music = RuntimeManager.CreateInstance(musicEvent);
        music.start();
    }

    void OnDisable()
    {
        music.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        music.release();
    }
}
