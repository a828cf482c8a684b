using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using TMPro;

/// <summary>
/// Types lines one letter at a time with a clip per line; a click completes or advances, and Return
/// runs through every remaining line in about one second.
/// </summary>
public class DialogManager : MonoBehaviour
{
    public TMP_Text textDisplay; // Reference to the TextMeshProUGUI component
    public float typingSpeed = 0.05f; // Speed of the typewriter effect
    public string[] lines; // Array of lines to display
    public AudioClip[] audioClips; // Array of audio clips to play for each line

    private int currentLineIndex = 0;
    private bool isTyping = false;
    private bool isSkipping = false;
    private bool isFinished = false; // Set once onAllLinesDisplayed has fired, until ResetDialog
    public bool isSkippable = true; // Flag to indicate if skipping is allowed
    public UnityEvent[] lineEvents; // Array of events to invoke for each line
    public UnityEvent onAllLinesDisplayed; // Event to invoke when all lines are displayed
    private AudioSource audioSource;
    public bool[] autoSkipLines; // Array of booleans to indicate if a line should skip automatically

    void Start()
    {
        textDisplay.text = "";
        audioSource = gameObject.AddComponent<AudioSource>();  // Add audio source internally
        DisplayNextLine();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (isTyping)
            {
                // If player clicks during typing, display the full line immediately
                StopAllCoroutines();
                if (audioSource.isPlaying)
                {
                    audioSource.Stop();
                }
                // currentLineIndex was already incremented when typing began, so the line being
                // typed is at index minus one.
                textDisplay.text = lines[currentLineIndex - 1];
                isTyping = false;
            }
            else
            {
                // Otherwise, display the next line
                DisplayNextLine();
            }
        }

        // Check if the player presses Enter/Return to skip to the end
        if (isSkippable && Input.GetKeyDown(KeyCode.Return) && !isSkipping)
        {
            StopAllCoroutines(); // Stop the line being typed so that it doesn't write over the skip
            isTyping = false;
            StartCoroutine(SkipToEnd());
        }
    }

    void DisplayNextLine()
    {
        if (currentLineIndex < lines.Length)
        {
            // The index is incremented only after the coroutine starts, and TypeLine runs to its
            // first yield before that, so its event and clip lookups use the unincremented index.
            StartCoroutine(TypeLine(lines[currentLineIndex]));
            currentLineIndex++;
        }
        else if (!isFinished)
        {
            // No more lines to display
            isFinished = true;
            Debug.Log("All lines displayed.");
            onAllLinesDisplayed?.Invoke();
        }
    }

    IEnumerator TypeLine(string line)
    {
        isTyping = true;

        // Invoke the corresponding event, if it exists
        if (currentLineIndex < lineEvents.Length)
        {
            // Null entries in lineEvents are tolerated; lineEvents, audioClips and autoSkipLines
            // may each be shorter than lines.
            lineEvents[currentLineIndex]?.Invoke();
        }

        // Play the corresponding audio clip, if it exists
        if (currentLineIndex < audioClips.Length && audioClips[currentLineIndex] != null)
        {
            audioSource.clip = audioClips[currentLineIndex];
            audioSource.Play();
        }

        textDisplay.text = "";
        foreach (char letter in line.ToCharArray())
        {
            textDisplay.text += letter;
            yield return new WaitForSeconds(typingSpeed);
        }

        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }

        isTyping = false;

        // Check if the current line should auto-skip
        if (currentLineIndex - 1 < autoSkipLines.Length && autoSkipLines[currentLineIndex - 1])
        {
            DisplayNextLine();
        }
    }

    IEnumerator SkipToEnd()
    {
        isSkipping = true;

        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }

        // Spreads one second over the lines left; for example 4 remaining lines gives 0.25 s each.
        float timePerLine = 1f / (lines.Length - currentLineIndex); // Total 1 second for all lines

        while (currentLineIndex < lines.Length)
        {
            if (currentLineIndex < lineEvents.Length)
            {
                lineEvents[currentLineIndex]?.Invoke();
            }

            textDisplay.text = lines[currentLineIndex];
            yield return new WaitForSeconds(timePerLine);
            currentLineIndex++;
        }

        // Shares isFinished with DisplayNextLine, so onAllLinesDisplayed fires once however the end is reached.
        if (!isFinished)
        {
            isFinished = true;
            onAllLinesDisplayed?.Invoke();
        }

        Debug.Log("Skipped to the end. All lines displayed.");
        isSkipping = false;
    }

    // Method to activate or deactivate skipping
    public void SetSkippable(bool value)
    {
        isSkippable = value;
    }

    public void ResetDialog()
    {
        StopAllCoroutines(); // Stop any ongoing typing coroutine
        isSkipping = false; // A running SkipToEnd is stopped with it
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }

        currentLineIndex = 0; // Reset the index to the beginning
        isFinished = false;
        textDisplay.text = ""; // Clear the text display
        DisplayNextLine(); // Display the first line again
        Debug.Log("Dialog reset.");
    }
}
