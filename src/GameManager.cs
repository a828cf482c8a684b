using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Catch-minigame score keeper: success when enough sprites are caught, failure on the first sprite
/// that reaches the floor.
/// </summary>
public class GameManager : MonoBehaviour, IResettable
{
    [Header("Object Prefabs")]
    public GameObject[] objectPrefabs; // Array of prefabs to instantiate
    private GameObject[] initialObjects; // Array to store references to initial objects
    public int spritesCaught = 0;    // Counter for the sprites caught
    public int targetCount = 5; // Target number of sprites to catch
    private bool gameOver = false;    // Flag to indicate if the game is over

    [Header("Events")]
    public UnityEvent onSuccess; // Event to trigger on success
    public UnityEvent onFailure; // Event to trigger on failure

    private int initialTargetCount;
    private bool initialGameOver;

    void Start()
    {
        // Store initial states
        initialTargetCount = targetCount;
        initialGameOver = gameOver;

        // Instantiate objects and store references
        initialObjects = new GameObject[objectPrefabs.Length];
        for (int i = 0; i < objectPrefabs.Length; i++)
        {
            // Instances begin inactive at the origin and are only activated by ResetState.
            initialObjects[i] = Instantiate(objectPrefabs[i], Vector3.zero, Quaternion.identity);
            initialObjects[i].SetActive(false); // Set initial object inactive
        }
    }

    public void SpriteCaught()
    {
        // Once the game is decided, later catches and drops are ignored until a reset.
        if (gameOver) return;

        spritesCaught++;

        if (spritesCaught >= targetCount)
        {
            TriggerSuccessEvent();
        }
    }

    public void SpriteDropped()
    {
        if (gameOver) return;

        // Fail the game if a sprite touches the floor
        TriggerFailureEvent();
    }

    private void TriggerSuccessEvent()
    {
        gameOver = true;
        onSuccess.Invoke();
    }

    private void TriggerFailureEvent()
    {
        gameOver = true;
        onFailure.Invoke();
    }

    public void ResetState()
    {
        Debug.Log("Resetting GameManager state.");
        // Reset the game state
        gameOver = false;
        spritesCaught = 0;
        targetCount = initialTargetCount;

        // Reset the position of object prefabs
        for (int i = 0; i < objectPrefabs.Length; i++)
        {
            // A destroyed instance compares equal to null, so it is created again, but that new
            // copy stays active and is not repositioned.
            if (initialObjects[i] == null)
            {
                initialObjects[i] = Instantiate(objectPrefabs[i], Vector3.zero, Quaternion.identity);
            }
            else
            {
                initialObjects[i].transform.position = Vector3.zero;
                initialObjects[i].transform.rotation = Quaternion.identity; // Reset rotation to normal
                initialObjects[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Unlike ResetState, this leaves targetCount and the spawned objects untouched.
    /// </summary>
    public void RestartGame()
    {
        // Reset the game to its initial state
        gameOver = false;
        spritesCaught = 0;
    }
}
