/*
 * Counts how many listed objects are active each frame and invokes onRequiredActiveObjects on
 * every frame that the count reaches requiredActiveCount.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

public class ActiveObjectsChecker : MonoBehaviour
{
    [Tooltip("List of game objects to check")]
    public List<GameObject> objectsToCheck;

    [Tooltip("The number of active objects needed to trigger the event")]
    public int requiredActiveCount;

    [Tooltip("Event to trigger when the required number of objects are active")]
    public UnityEvent onRequiredActiveObjects;

    private void Update()
    {
        CheckActiveObjects();
    }

    private void CheckActiveObjects()
    {
        int activeCount = 0;

        // Count the number of active objects
        foreach (GameObject obj in objectsToCheck)
        {
            // activeInHierarchy is false when any parent is inactive, not only the object itself.
            if (obj.activeInHierarchy)
            {
                activeCount++;
            }
        }

        // If the required number of objects are active, trigger the event
        if (activeCount >= requiredActiveCount)
        {
            onRequiredActiveObjects.Invoke();
        }
    }
}
