using UnityEngine;

/// <summary>
/// Drag a sprite far enough from where the press began and it moves away by itself, reporting to
/// MiniGameManager when it leaves.
/// </summary>
public class DraggableSprite : MonoBehaviour
{
    public float dragThreshold = 2f; // Distance threshold to start auto movement
    public float moveSpeed = 2f; // Speed of the auto movement
    public Vector3 moveDirection = new Vector3(1, 0, 0); // Direction of the auto movement

    private bool isDragging = false;
    private bool autoMoving = false;
    private Vector3 initialPosition;
    private MiniGameManager gameManager;

    void Start()
    {
        gameManager = FindObjectOfType<MiniGameManager>();
        initialPosition = transform.position;
    }

    void Update()
    {
        if (autoMoving)
        {
            // Translate works in local space by default, so a rotated sprite moves along its own
            // axes.
            transform.Translate(moveDirection * moveSpeed * Time.deltaTime);
            // Leaving a 10-unit square around the world origin counts the sprite as moved and
            // destroys it, so it is counted once.
            if (Mathf.Abs(transform.position.x) > 10f || Mathf.Abs(transform.position.y) > 10f) // Assuming a large enough area to destroy the sprite
            {
                gameManager.OnSpriteMoved();
                Destroy(gameObject);
            }
        }
    }

    void OnMouseDown()
    {
        isDragging = true;
        initialPosition = transform.position;
    }

    void OnMouseDrag()
    {
        if (isDragging && !autoMoving)
        {
            Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // ScreenToWorldPoint keeps the camera's z, so it is flattened onto the sprite plane.
            cursorPosition.z = 0; // Ensure the z position is zero
            transform.position = cursorPosition;

            // For example, with a threshold of 2, pulling 2 units from the press point starts auto
            // movement.
            if (Vector3.Distance(transform.position, initialPosition) >= dragThreshold)
            {
                StartAutoMove();
            }
        }
    }

    void OnMouseUp()
    {
        isDragging = false;
    }

    void StartAutoMove()
    {
        autoMoving = true;
        isDragging = false; // Stop dragging to initiate auto movement
    }
}
