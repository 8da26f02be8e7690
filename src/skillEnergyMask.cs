/*
 * Animates an energy meter. Each frame the mask slides 2 units left and jumps back once it is 40
 * past its start. It also steps 1 unit per frame toward a Y target lerped from value. The fill is
 * reset to its start position every frame, so it stays still while the mask moves.
 */
using UnityEngine;

public class skillEnergyMask : MonoBehaviour
{
    public RectTransform fill;
    public RectTransform mask;

    private float currentTargetY;
    public float Y_full = -7;
    public float Y_empty = -60;

    private Vector3 fillPos;
    private Vector3 maskPos;
    bool isUp=false;
    [Range(0, 1)]
    public float value;

    public void SetProgress(float p)
    {
        value = p;
        // For example, a value of 0.5 gives Lerp(-60, -7, 0.5) = -33.5.
        currentTargetY = Mathf.Lerp(Y_empty, Y_full, value);
    }


    void Start()
    {
        fillPos = fill.position;
        maskPos = mask.position;
 
    }

    void Update()
    {
        // The target is recomputed from value every frame, so changing value in the inspector also
        // moves the meter.
        SetProgress(value);
        mask.position = mask.position + Vector3.left * 2;
        if (mask.position.x< maskPos.x-40)
        {
            Vector3 newMaskPos = new Vector3(maskPos.x, mask.position.y, mask.position.z);
            mask.position = newMaskPos;
        }
        if (mask.localPosition.y < currentTargetY)
        {
            
            mask.position=mask.position + Vector3.up;
            // If a step overshoots, the local Y is clamped to the target, so the mask settles
            // without jitter.
            if (mask.localPosition.y>=currentTargetY)
            {
                mask.localPosition = new Vector3(mask.localPosition.x, currentTargetY, mask.localPosition.z);
                
            }
        }
        else if (mask.localPosition.y > currentTargetY)
        {
           
                mask.position=mask.position + Vector3.down;
            if (mask.localPosition.y <= currentTargetY)
            {
                mask.localPosition = new Vector3(mask.localPosition.x, currentTargetY, mask.localPosition.z);
            }
        }

        // Runs after all mask movement, so the fill ends each frame at its start position.
        fill.position = fillPos;
    }
}
