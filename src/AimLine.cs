/*
 * Drives an aim line built from two scrolling sprite segments and an end mask. Start records where
 * the segments rest, and Update moves both upward each frame, leapfrogging them so the pattern
 * loops. EnterLegalDir and ExitLegalDir set the legal-direction flag and show or hide the line
 * together. show also fires the static CloseTutorial callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class AimLine : MonoBehaviour
{
    /// <summary>
    /// One-shot hook: show invokes it and then clears it, so a tutorial closer assigned here runs
    /// on the next show only.
    /// </summary>
    public static UnityAction CloseTutorial = null;

    public Sprite normalLineSprite;
    public Sprite normalLineEnd;

    public Sprite specialLineSprite;
    public Sprite specialLineEnd;

    float currentLength;
    Vector3 currentDirection;
    public Transform endMask;
    public Transform line1;
    public Transform line2;
    public Transform endpoint;
    Vector3 line1StartPoint;
    Vector3 line2StartPoint;

    bool isShowing = true;
    float speed = 1f;
    bool islegalDir = false;

    // Use this for initialization
    void Start()
    {
        line1StartPoint = line1.transform.localPosition;
        line2StartPoint = line2.transform.localPosition;
    }

    public void hide()
    {
        if (gameObject.activeSelf)
            gameObject.SetActive(false);
    }

    public void show()
    {
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        if (CloseTutorial != null)
        {
            CloseTutorial();
            CloseTutorial = null;
        }
    }

    public void resetToInitial()
    {
        line1.transform.localPosition = line1StartPoint;
        line2.transform.localPosition = line2StartPoint;
    }

    public void setLength(float l)
    {
        currentLength = l;
        endMask.transform.localPosition = new Vector3(0, l, 0);
    }

    public void setDirection(float angle)
    {
        // Rotate adds angle degrees about local Z instead of setting it, so calls accumulate; for
        // example, 30 then 15 leaves the line turned 45 degrees.
        transform.Rotate(Vector3.forward, angle, Space.Self);
    }

    void setDirection(Vector3 direction)
    {
        currentDirection = direction;
    }

    // Update is called once per frame
    void Update()
    {
        if (isShowing)
            updateLineAnimation();
    }

    void updateLineAnimation()
    {
        // The step is speed units per second scaled by frame time; at speed 1 and 60 fps each
        // segment moves about 0.0167 units per frame.
        Vector3 moveDiff = new Vector3(0, speed * Time.deltaTime, 0);

        line1.transform.localPosition = line1.transform.localPosition + moveDiff;
        line2.transform.localPosition = line2.transform.localPosition + moveDiff;

        // Once the leading segment passes local y 0, it snaps to the origin and the other jumps to
        // line2's recorded start. The references then swap, so the segment now at the start point
        // is tested next frame.
        if (line2.transform.localPosition.y > 0)
        {
            line2.transform.localPosition = Vector3.zero;
            line1.transform.localPosition = line2StartPoint;

            Transform t = line2;
            line2 = line1;
            line1 = t;
        }
    }

    public bool IsDirLegal
    {
        get
        {
            return islegalDir;
        }
    }

    public void EnterLegalDir()
    {
        islegalDir = true;
        show();
    }

    public void ExitLegalDir()
    {
        islegalDir = false;
        hide();
    }

    /// <summary>
    /// Type 0 selects the normal sprites and type 1 the special ones for both segments and the
    /// endpoint; any other value changes nothing.
    /// </summary>
    public void changeSpriteStyle(int type)
    {
        switch (type)
        {
            case 0:
                {
                    line1.GetComponent<SpriteRenderer>().sprite = normalLineSprite;
                    line2.GetComponent<SpriteRenderer>().sprite = normalLineSprite;
                    endpoint.GetComponent<SpriteRenderer>().sprite = normalLineEnd;
                }
                break;
            case 1:
                {
                    line1.GetComponent<SpriteRenderer>().sprite = specialLineSprite;
                    line2.GetComponent<SpriteRenderer>().sprite = specialLineSprite;
                    endpoint.GetComponent<SpriteRenderer>().sprite = specialLineEnd;
                }
                break;
            default:
                break;
        }
    }
}
