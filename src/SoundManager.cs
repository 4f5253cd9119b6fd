/*
 * Holds the sound clips for one scene and plays effects on request. When user files are enabled,
 * Initialize replaces each effect clip with a same-named WAV from the persistent data folder if
 * one exists. Otherwise the clip assigned in the Inspector stays. Background music is taken from
 * bgm.ogg in the same folder under the same condition, otherwise from Resources/Sounds/defaultBgm.
 * PlaySound plays six of the effects through this object's AudioSource, and only when sound
 * effects are enabled.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    public AudioClip bingoSE;
    public AudioClip wrongSE;
    public AudioClip flipSE;
    public AudioClip disappearSE;
    public AudioClip buttonClickSE;
    public AudioClip countUpSE;
    public AudioClip clickSE;
    public AudioClip goodSE;
    public AudioClip niceSE;
    public AudioClip greatSE;
    public AudioClip excellentSE;
    public AudioClip amazingSE;
    public AudioClip perfectSE;
    public AudioClip BGM;

    public void Initialize(){
        if (CurrentSetting.isUseUserFile) {
            // Each current clip is passed in as the fallback, so a missing user file keeps the
            // Inspector clip.
            bingoSE = LoadSoundFile("bingo.wav", bingoSE, AudioType.WAV);
            wrongSE = LoadSoundFile("wrong.wav", wrongSE, AudioType.WAV);
            flipSE = LoadSoundFile("flip.wav", flipSE, AudioType.WAV);
            disappearSE = LoadSoundFile("disappear.wav", disappearSE, AudioType.WAV);
            buttonClickSE = LoadSoundFile("buttonclick.wav", buttonClickSE, AudioType.WAV);
            countUpSE = LoadSoundFile("countup.wav", countUpSE, AudioType.WAV);
            clickSE = LoadSoundFile("click.wav", clickSE, AudioType.WAV);
            goodSE = LoadSoundFile("good.wav", goodSE, AudioType.WAV);
            niceSE = LoadSoundFile("nice.wav", niceSE, AudioType.WAV);
            greatSE = LoadSoundFile("great.wav", greatSE, AudioType.WAV);
            excellentSE = LoadSoundFile("excellent.wav", excellentSE, AudioType.WAV);
            amazingSE = LoadSoundFile("amazing.wav", amazingSE, AudioType.WAV);
            perfectSE = LoadSoundFile("perfect.wav", perfectSE, AudioType.WAV);
        }
        // Runs even when user files are disabled. LoadSoundFile also checks isUseUserFile, so in
        // that case BGM becomes the Resources default.
        BGM = LoadSoundFile("bgm.ogg", Resources.Load<AudioClip>("Sounds/defaultBgm"), AudioType.OGGVORBIS);
    }

    private AudioClip LoadSoundFile(string fileName, AudioClip defaultClip, AudioType audioType) {
        // Both the file's existence and the user-file setting must hold; otherwise defaultClip is
        // returned unchanged.
        if (System.IO.File.Exists(Application.persistentDataPath +   "/" + fileName) && CurrentSetting.isUseUserFile) {
            return GetAudioClip("file:///" + Application.persistentDataPath + "/" + fileName, audioType);
        } else {
            return defaultClip;
        }
    }

    private AudioClip GetAudioClip(string filePath, AudioType audioType) {
        using (WWW www = new WWW(filePath)) {
            // Spins until the load finishes, so Initialize does not return until every requested
            // file is loaded.
            while (!www.isDone){}
            return www.GetAudioClip(false, false, audioType);
        }
    }

    /// <summary>
    /// Only BingoSE, FlipSE, WrongSE, DisappearSE, CountupSE and ClickSE are mapped; any other
    /// SoundClip value plays nothing.
    /// </summary>
    public void PlaySound(SoundClip soundClip) {
        if (CurrentSetting.isPlaySoundEffect) {
            switch (soundClip) {
                case SoundClip.BingoSE:
                    GetComponent<AudioSource>().PlayOneShot(bingoSE);
                    break;
                case SoundClip.FlipSE:
                    GetComponent<AudioSource>().PlayOneShot(flipSE);
                    break;
                case SoundClip.WrongSE:
                    GetComponent<AudioSource>().PlayOneShot(wrongSE);
                    break;
                case SoundClip.DisappearSE:
                    GetComponent<AudioSource>().PlayOneShot(disappearSE);
                    break;
                case SoundClip.CountupSE:
                    GetComponent<AudioSource>().PlayOneShot(countUpSE);
                    break;
                case SoundClip.ClickSE:
                    GetComponent<AudioSource>().PlayOneShot(clickSE);
                    break;
            }
        }
    }    
}
