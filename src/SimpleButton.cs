/*
 * Acts as a clickable collider button: on mouse press it plays an optional click sound and invokes
 * onClick.
 */
using UnityEngine;
using UnityEngine.Events;

public class SimpleButton : MonoBehaviour
{
    public UnityEvent onClick;
    public AudioClip clickSound;
    private AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();

        // An AudioSource is added only when a clip exists, so buttons without sound get none.
        if (audioSource == null && clickSound != null)
        {
            // Add an AudioSource component if not already present
            audioSource = gameObject.AddComponent<AudioSource>();
        }
    }

    void OnMouseDown()
    {
        Debug.Log("Button clicked");
        if (clickSound != null && audioSource != null)
        {
            audioSource.PlayOneShot(clickSound);
        }
        if (onClick != null)
        {
            onClick.Invoke();
            Debug.Log("onClick event invoked");
        }
    }
}
