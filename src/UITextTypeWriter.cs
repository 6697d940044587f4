/*
 * After half a second, takes the attached Text's current text, clears it and re-reveals it one
 * character every 0.1 seconds, with an optional sound per character.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UITextTypeWriter : MonoBehaviour{
    private  Text txt;
    private string story;
    public AudioClip textClip;
    AudioSource _source;
    public static UITextTypeWriter instance;

    void Awake()
    {
        instance = this;
        _source = GetComponent<AudioSource>();
        // delay must run before PlayText, because it sets txt and story.
        Invoke("delay", 0.5f);
    }

    public IEnumerator PlayText()
    {
        foreach (char c in story)
        {
            txt.text += c;
            // An unset "Sound" key reads as 0, so sound plays by default.
            if (textClip && PlayerPrefs.GetInt("Sound") == 0)
            {
                _source.PlayOneShot(textClip);
            }
            yield return new WaitForSeconds(0.1f);
          
         }
    }

    public void delay()
    {
        txt = GetComponent<Text>();
        story = txt.text;
        txt.text = string.Empty;
        StartCoroutine("PlayText");
    }
}
