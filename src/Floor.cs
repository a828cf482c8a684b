/*
 * Reports a failure to the scene's GameManager when a FallingSprite-tagged collider enters this
 * trigger, then deactivates that sprite.
 */
using UnityEngine;

public class Floor : MonoBehaviour
{
    private GameManager gameManager;

    void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("Object collided with the Floor: " + collision.gameObject.name);

        if (collision.gameObject.CompareTag("FallingSprite"))
        {
            Debug.Log("Falling sprite detected. Triggering failure.");

            // GameManager ignores this call once the game is already over.
            gameManager.SpriteDropped();

            // Set the falling sprite inactive
            collision.gameObject.SetActive(false);
        }
    }
}
