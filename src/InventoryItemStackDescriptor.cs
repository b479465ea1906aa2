/*
 * Describes one stage of an item. It holds the stage's cell on the inventory sprite sheet, the
 * texture and offset used when it is drawn as the cursor, and the text keys for its popup name and
 * slot tooltip. Setters keep the positions non-negative and ignore null strings.
 */
using UnityEngine;
using System;

[Serializable]
public class InventoryItemStackDescriptor
{
    /// <summary>
    /// Counted in cells; TextureOffsetCalulation divides the column and row by the sheet's column
    /// and row counts. Range limits only the inspector to 0..64.
    /// </summary>
    [Range(0, 64)]
    [SerializeField]
    private int _sheetColumnPosition;
    [SerializeField]
    [Range(0, 64)]
    private int _sheetRowPosition;
    [SerializeField]
    private Texture2D _inHandTexture;
    [SerializeField]
    private string _stackNameKey = string.Empty;
    [SerializeField]
    private string _stackTooltipKey = string.Empty;
    /// <summary>
    /// Passed with InHandTexture to the cursor manager when the stage's item is taken into hand.
    /// </summary>
    [SerializeField]
    private Vector2 _inHandTextureOffset = Vector2.zero;

    #region Get, Set

    public Vector2 InHandTextureOffset
    {
        get { return _inHandTextureOffset; }
        set { _inHandTextureOffset = value; }
    }

    public Texture2D InHandTexture
    {
        get { return _inHandTexture; }
        set { _inHandTexture = value; }
    }

    public int SheetRowPosition
    {
        get { return _sheetRowPosition; }
        set { _sheetRowPosition = Mathf.Max(0, value); }
    }

    public int SheetColumnPosition
    {
        get { return _sheetColumnPosition; }
        set { _sheetColumnPosition = Mathf.Max(0, value); }
    }

    public string StackTooltipKey
    {
        get { return _stackTooltipKey; }
        set
        {
            if (value == null)
            {
                return;
            }
            _stackTooltipKey = value;
        }
    }

    public string StackNameKey
    {
        get { return _stackNameKey; }
        set
        {
            if (value == null)
            {
                return;
            }
            _stackNameKey = value;
        }
    }
    #endregion
}
