/*
 * Plays short named sounds. Start gives each configured Sound its own AudioSource on a new
 * GameObject, and setsourse loads that source with the clip. While the Sound pref is 0, PlaySound
 * plays the first Sound whose name matches, at the volume saved under Slider2.
 */
using UnityEngine;

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;

    private AudioSource sourse;

    public void setsourse(AudioSource _sourse)
    {
        sourse = _sourse;
        sourse.clip = clip;
    }

    public void Play()
    {
        sourse.volume = PlayerPrefs.GetFloat("Slider2");
        sourse.Play();
    }
}

public class SoundManager : MonoBehaviour {

    private static SoundManager instance;

    [SerializeField]
    private Sound[] sounds;

    // Use this for initialization
    void Awake () {

        // A second manager logs an error and leaves instance as it was, but its own Start still
        // builds sources.
        if (instance != null)
        {
            Debug.LogError("Sound Not Found");

            return;
        }
        else
        {
            instance = this;
        }

    }

    private void Start()
    {
        for (int i = 0; i < sounds.Length; i++)
        {
            GameObject _gameobject = new GameObject("Sound_" + i + "_" + sounds[i].name);
            sounds[i].setsourse(_gameobject.AddComponent<AudioSource>());
        }
    }

    public void PlaySound(string soundname)
    {

        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            for (int i = 0; i < sounds.Length; i++)
            {
                if (sounds[i].name == soundname)
                {
                    sounds[i].Play();
                    return;
                }
            }
        }
        
    }
}
