/*
 * Owns the background, nuke and cube-death audio sources and the sound toggle button. The music
 * flag, read from SaveLoad in Awake, decides the button sprite and whether the background track
 * starts, and it gates the two effect sounds. SoundAct flips the flag, swaps the sprite, starts or
 * stops the background track and writes the flag back to SaveLoad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DJ : MonoBehaviour {
    public static DJ deejay;

    private SaveLoad sl;

    public AudioSource musicBg;
    public AudioSource musicNuke;
    public AudioSource musicCube;

    private bool music;

    public Button soundBtn;
    


    public Sprite noSoundSprite;
    public Sprite soundSprite;

    void Awake () {
        deejay = this;
        sl = SaveLoad.sl;
        music = sl.Music;
    }

    void Start() {

        SetSoundSpriteAndBG();

        // The nuke sound follows the PowerUps nuke event instead of being called by the nuke code.
        PowerUps.NukeEvent += PlayNuke;
    }

    private void SetSoundSpriteAndBG()
    {
        if (music)
        {
            soundBtn.GetComponent<Image>().sprite = soundSprite;
            musicBg.Play();
        }
        else
        {
            soundBtn.GetComponent<Image>().sprite = noSoundSprite;
        }
    }

    

    /// <summary>
    /// Not gated by the music flag; SoundAct passes in the new flag value.
    /// </summary>
    public void PlayBgMusic(bool toPlay)
    {
        if (toPlay)
        {
            musicBg.Play();
        }
        else
        {
            musicBg.Stop();
        }
    }

    public void PlayDeathCube()
    {
        if (music)
        {
            musicCube.Play();
        }
    }

    public void PlayNuke()
    {
        if (music)
        {
            musicNuke.Play();
        }
    }

    public void SoundAct()
    {
        if (music)
        {
            music = false;
            soundBtn.GetComponent<Image>().sprite = noSoundSprite;
            PlayBgMusic(music);
        }
        else
        {
            music = true;
            soundBtn.GetComponent<Image>().sprite = soundSprite;
            PlayBgMusic(music);
        }

        sl.Music = music;
    }
}
