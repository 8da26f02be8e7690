using UnityEngine;

/// <summary>
/// The part of LevelIcon that marks the icon the player has just chosen.
/// </summary>
public partial class LevelIcon
{
    private void Highlight()
    {
        paper.sprite = paperHighlight;
    }
}
