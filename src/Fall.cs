using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Moves toward the target at constant speed, then invokes onFallComplete on every frame after
/// arrival.
/// </summary>
public class Fall : MonoBehaviour
{
    [SerializeField] private float moveSpeed = 5f; // Speed of the movement
    [SerializeField] private Transform targetPosition; // Reference to the target position
    [SerializeField] private FallEvent onFallComplete; // Event to trigger when reaching the target position
    private bool hasReachedTarget = false; // Flag set once the target is reached

    void Update()
    {
        if (!hasReachedTarget)
        {
            MoveToTarget();
        }
        else
        {
            onFallComplete?.Invoke();
        }
    }

    private void MoveToTarget()
    {
        // Calculate the step size based on real-time movement speed
        float step = moveSpeed * Time.deltaTime;

        // Move the object incrementally toward the target
        transform.position = Vector3.MoveTowards(transform.position, targetPosition.position, step);

        // Check if the object has reached the target position
        if (Vector3.Distance(transform.position, targetPosition.position) < 0.001f)
        {
            hasReachedTarget = true;
        }
    }

    [System.Serializable]
    public class FallEvent : UnityEvent { }
}
