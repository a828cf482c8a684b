/*
 * Moves the object down by fallSpeed world units per second.
 */
using UnityEngine;

public class FallingSprite : MonoBehaviour
{
    public float fallSpeed = 3f;

    void Update()
    {
        transform.position += Vector3.down * fallSpeed * Time.deltaTime;
    }
}
