/*
 * Shows a level's stars as three images (left, middle, right) taken from the first three children.
 * It counts the true values in a score array and gives each image an empty or a filled sprite,
 * hiding all three when no star was earned.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarLevelCtr : MonoBehaviour
{
    private Image LeftImage;
    private Image MiddleImage;
    private Image RightImage;

    [SerializeField]
    private Sprite[] LeftSprites;

    [SerializeField]
    private Sprite[] MiddleSprites;

    [SerializeField]
    private Sprite[] RightSprites;

    Image noneImage;

    private void Start()
    {
        Init();
    }

    private void Init()
    {
        // Child order matters: children 0, 1 and 2 must be the left, middle and right star images.
        LeftImage = transform.GetChild(0).GetComponent<Image>();
        MiddleImage = transform.GetChild(1).GetComponent<Image>();
        RightImage = transform.GetChild(2).GetComponent<Image>();
    }

    public void SetScore(bool[] score)
    {
        // SetScore can arrive from LevelBtnCtr.Start before this component's own Start, so the
        // images are found here on demand.
        if (LeftImage == null || MiddleImage == null || RightImage == null)
        {
            Init();
        }

        CombineStar(score);

        setNativeSize();
    }

    void CombineStar(bool[] boolScore)
    {
        // Counts earned stars, and a null array counts as zero.
        int starCount = 0;
        if (boolScore == null)
        {
            starCount = 0;
        }
        else
        {
            for (int i = 0; i < boolScore.Length; i++)
            {
                if (boolScore[i])
                {
                    starCount++;
                }
            }
        }
        // Sprite index 1 is the empty star and 2 the filled one, so two stars give a filled left
        // and middle and an empty right. A count above 3 matches no case and leaves the images as
        // they were.
        switch (starCount)
        {
            case -1:
                {
                    LeftImage.sprite = LeftSprites[0];
                    MiddleImage.sprite = MiddleSprites[0];
                    RightImage.sprite = RightSprites[0];
                    LeftImage.color = Color.clear;
                    MiddleImage.color = Color.clear;
                    RightImage.color = Color.clear;
                    break;
                }
            case 0:
                {
                    LeftImage.sprite = LeftSprites[1];
                    MiddleImage.sprite = MiddleSprites[1];
                    RightImage.sprite = RightSprites[1];
                    // With no stars the images turn transparent, so the whole row disappears
                    // instead of showing empty stars.
                    LeftImage.color = Color.clear;
                    MiddleImage.color = Color.clear;
                    RightImage.color = Color.clear;
                    break;
                }

            case 1:
                {
                    // White is restored because an earlier zero-star call may have left the images
                    // transparent.
                    LeftImage.color = Color.white;
                    MiddleImage.color = Color.white;
                    RightImage.color = Color.white;
                    LeftImage.sprite = LeftSprites[2];
                    MiddleImage.sprite = MiddleSprites[1];
                    RightImage.sprite = RightSprites[1];
                }
                break;
            case 2:
                {
                    LeftImage.color = Color.white;
                    MiddleImage.color = Color.white;
                    RightImage.color = Color.white;
                    LeftImage.sprite = LeftSprites[2];
                    MiddleImage.sprite = MiddleSprites[2];
                    RightImage.sprite = RightSprites[1];
                }
                break;
            case 3:
                {
                    LeftImage.color = Color.white;
                    MiddleImage.color = Color.white;
                    RightImage.color = Color.white;
                    LeftImage.sprite = LeftSprites[2];
                    MiddleImage.sprite = MiddleSprites[2];
                    RightImage.sprite = RightSprites[2];
                }
                break;
        }
    }

    void setNativeSize()
    {
        // Each image is resized to the sprite just set, so the layout follows whichever sprite is
        // showing.
        LeftImage.SetNativeSize();
        MiddleImage.SetNativeSize();
        RightImage.SetNativeSize();
    }
}
