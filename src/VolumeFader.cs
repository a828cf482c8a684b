using UnityEngine;

/// <summary>
/// Fades an AudioSource linearly to a target volume over fadeDuration.
/// </summary>
public class VolumeFader : MonoBehaviour
{
    public AudioSource audioSource;
    public float fadeDuration = 5f;  // Total duration for fading

    private float startVolume;
    private float targetVolume;
    private bool isFading = false;

    void Start()
    {
        // If no AudioSource is assigned, get the AudioSource component from the GameObject
        if (audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
        }

        // Ensure the Audio Source component is found
        if (audioSource != null)
        {
            startVolume = audioSource.volume;
        }
        else
        {
            Debug.LogError("AudioSource component not found!");
        }
    }

    void Update()
    {
        if (isFading && audioSource != null)
        {
            // The speed is set from the gap when the fade started, so the total time stays fixed;
            // for example 1 to 0 over 5 s is 0.2 a second.
            float fadeSpeed = Mathf.Abs(startVolume - targetVolume) / fadeDuration;
            audioSource.volume = Mathf.MoveTowards(audioSource.volume, targetVolume, fadeSpeed * Time.deltaTime);

            // Stop fading when the target volume is reached
            if (Mathf.Approximately(audioSource.volume, targetVolume))
            {
                audioSource.volume = targetVolume;
                isFading = false;

                // If the target is zero, stop the audio source completely
                if (targetVolume == 0f)
                {
                    audioSource.Stop();
                }
            }
        }
    }

    public void StartFade(float targetVolume)
    {
        if (audioSource != null)
        {
            // Capturing the current volume lets a new fade start partway through an earlier one.
            startVolume = audioSource.volume;
            this.targetVolume = targetVolume;
            isFading = true;
        }
    }
}
