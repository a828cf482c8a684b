/*
 * Drives a Rigidbody2D sideways from the Horizontal input axis, with gravity turned off.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float moveSpeed = 5f;
    private Rigidbody2D rb;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        rb.gravityScale = 0f; // Ensure no gravity is affecting the player
    }

    void Update()
    {
        float moveInput = Input.GetAxis("Horizontal");
        // Vertical velocity is kept; axis values in -1..1 cap speed at moveSpeed.
        rb.velocity = new Vector2(moveInput * moveSpeed, rb.velocity.y);
    }
}
