/*
 * Moves the paddle left and right from the horizontal input axis, clamped between the Boundary
 * limits and held at y = -4.
 */
using UnityEngine;

[System.Serializable]
public class Boundary
{
    public float xMin, xMax;
}

public class Paddle_script : MonoBehaviour {

    public Boundary boundary;
    public float paddleSpeed;
    Rigidbody2D rb2D;

    // Use this for initialization
	void Start ()
    {
        rb2D = GetComponent<Rigidbody2D>();
	}

    // Update is called once per frame
    void Update()
    {
        float move = Input.GetAxis("Horizontal");
        Vector2 movement = new Vector2(move, 0);
        rb2D.velocity = movement * paddleSpeed;

        // With xMin -2, a paddle that drifted to x = -2.3 is put back at -2, and y is reset to -4
        // every frame.
        rb2D.position = new Vector2(Mathf.Clamp(rb2D.position.x, boundary.xMin, boundary.xMax), -4);
    }
}
