using UnityEngine;

/// <summary>
/// Puts the camera over a target in x and y while holding its depth fixed.
/// </summary>
public class CameraMover : MonoBehaviour
{
    public float zOffset = -10f;

    public void MoveCameraToTarget(Transform targetPosition)
    {
        if (targetPosition != null)
        {
            // Set the new position of the camera based on targetPosition
            Vector3 newPosition = new Vector3(targetPosition.position.x, targetPosition.position.y, zOffset);
            transform.position = newPosition;
        }
        else
        {
            Debug.LogError("Target position is not assigned!");
        }
    }
}
