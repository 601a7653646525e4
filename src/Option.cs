/*
 * Loads the saved volumes into Sound at Awake and writes them back on Save. The sound-effect
 * volume also drives the ambient channel, and both volumes default to 1.
 */
using UnityEngine;

public class Option : MonoBehaviour
{
    void Awake()
    {
        Load();
    }

    public static void Load()
    {
        float volume = GameState.GetFloat("SeVolume", 1.0f);
        Sound.SetVolume(STYPE.Se, volume);
        Sound.SetVolume(STYPE.Ambient, volume);
        Sound.SetVolume(STYPE.Bgm, GameState.GetFloat("BgmVolume", 1.0f));
    }

    public static void Save()
    {
        GameState.SetFloat("SeVolume", Sound.GetVolume(STYPE.Se));
        GameState.SetFloat("BgmVolume", Sound.GetVolume(STYPE.Bgm));
    }
}
