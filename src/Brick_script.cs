/*
 * Holds a brick's score value and has no behaviour of its own.
 */
using UnityEngine;

public class Brick_script : MonoBehaviour {
    public int score;
}
