using UnityEngine;

public class MusicScript : MonoBehaviour {

    AudioSource m_MyAudioSource;
    float m_MySliderValue;

    // Start is called before the first frame update
    void Start()
    {
        //Fetch the AudioSource from the GameObject
        m_MyAudioSource = GetComponent<AudioSource>();
        //Set the initial volume
        m_MyAudioSource.volume = 0.2f;
        //Play the audio you attach to the AudioSource component
        m_MyAudioSource.Play();
    }
}
