/*
 * Swaps two groups of objects while the mouse is over this object's collider: objectsToShow appear
 * and objectsToHide disappear, and leaving restores them.
 */
using UnityEngine;

public class HoverObject : MonoBehaviour
{
    public GameObject[] objectsToHide;

    public GameObject[] objectsToShow;

    /// <summary>
    /// Matches the OnMouseExit state, so the scene begins in the not-hovered layout.
    /// </summary>
    void Start()
    {
        SetObjectsVisibility(objectsToHide, true);
        SetObjectsVisibility(objectsToShow, false);
    }

    void OnMouseEnter()
    {
        SetObjectsVisibility(objectsToHide, false);
        SetObjectsVisibility(objectsToShow, true);
    }

    void OnMouseExit()
    {
        SetObjectsVisibility(objectsToHide, true);
        SetObjectsVisibility(objectsToShow, false);
    }

    private void SetObjectsVisibility(GameObject[] objects, bool isVisible)
    {
        foreach (GameObject obj in objects)
        {
            if (obj != null)
            {
                obj.SetActive(isVisible);
            }
        }
    }
}
