using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays clips from Resources/Sounds by their file name through a single AudioSource that is added
/// at start.
/// </summary>
public class SoundManager : MonoBehaviour
{

    AudioSource audioSource;
    public Dictionary<string, AudioClip> soundDictionary = new Dictionary<string, AudioClip>();


    // Start is called before the first frame update
    void Start()
    {
        AudioClip[] audioClips = Resources.LoadAll<AudioClip>("Sounds");

        // Guarda cada AudioClip en el diccionario con su nombre como clave
        foreach (AudioClip clip in audioClips)
        {
            // Add throws on a duplicate key, so two clips with the same name in subfolders stop
            // the loading.
            soundDictionary.Add(clip.name, clip);
        }

        audioSource = gameObject.AddComponent<AudioSource>();

    }

    public void PlaySound(string keyword)
    {
        if (soundDictionary.ContainsKey(keyword))
        {
            AudioClip Clip = soundDictionary[keyword];
            // PlayOneShot lets sounds overlap instead of cutting off the one already playing.
            audioSource.PlayOneShot(Clip);
        }
        else
        {
            Debug.LogError("Busca que no encuentro" + keyword + "anda");
        }
    }
}
