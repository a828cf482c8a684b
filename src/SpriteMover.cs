using UnityEngine;

/// <summary>
/// Sends a sprite to one of two set points at constant speed.
/// </summary>
public class SpriteMover : MonoBehaviour
{
    public Transform positionOneTransform; // Position for Parameter 0
    public Transform positionTwoTransform; // Position for Parameter 1
    public float moveSpeed = 5f;

    private Transform targetPosition;
    private bool isMoving = false;

    void Update()
    {
        if (isMoving)
        {
            MoveToTarget();
        }
    }

    /// <summary>
    /// Calling this while a move is underway redirects it without stopping first.
    /// </summary>
    public void MoveToPositionOne()
    {
        targetPosition = positionOneTransform;
        isMoving = true;
    }

    public void MoveToPositionTwo()
    {
        targetPosition = positionTwoTransform;
        isMoving = true;
    }

    void MoveToTarget()
    {
        // Move the sprite towards the target position
        transform.position = Vector3.MoveTowards(transform.position, targetPosition.position, moveSpeed * Time.deltaTime);

        // Stop moving when the sprite reaches the target position
        if (Vector3.Distance(transform.position, targetPosition.position) < 0.01f)
        {
            isMoving = false;
        }
    }
}
