/*
 * Counts sprites reported as moved and fires onAllSpritesMoved once the count reaches the number
 * of DraggableSprite-tagged objects found at Start.
 */
using UnityEngine;
using UnityEngine.Events;

public class MiniGameManager : MonoBehaviour
{
    public int totalSprites;
    private int spritesMoved = 0;

    public UnityEvent onAllSpritesMoved;

    void Start()
    {
        totalSprites = GameObject.FindGameObjectsWithTag("DraggableSprite").Length;
    }

    public void OnSpriteMoved()
    {
        spritesMoved++;
        Debug.Log("Sprites moved: " + spritesMoved + " / " + totalSprites);

        // Every report at or past the total fires the event again.
        if (spritesMoved >= totalSprites)
        {
            Debug.Log("All sprites moved! Triggering event.");
            onAllSpritesMoved.Invoke();
        }
    }
}
