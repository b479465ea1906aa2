/*
 * Describes a cursor by two optional animated texture sets, one for a software cursor and one for
 * a hardware cursor, each with its own frame rate and offset. CursorSupport reports which sets are
 * present, the factory methods fill in a software-only cursor, and ClearCursorDescriptor resets
 * every field.
 */
using System;
using UnityEngine;

/// <summary>
/// The Serializable attribute lets Unity serialize the public fields, for example in the inspector.
/// </summary>
[Serializable]
public class CursorDescriptor
{
    /** Textures array preferably uses the same size for all frames, 
      * it is also reccomended to have the same size for hardware and software cursors!
      */

    public string cursorID = string.Empty;

    public Texture2D[] softwareCursorTexture;
    public float softwareCursorsFPS;

    public Vector2 softwareCursorOffset = Vector2.zero;

    public Texture2D[] hardwareCursorTexture;
    public float hardwareCursorsFPS;

    public Vector2 hardwareCursorOffset = Vector2.zero;


    public CursorDescriptor()
    {
    }

    /// <summary>
    /// A set counts as supported only when its array is non-null and non-empty. With both sets
    /// missing, the method returns CursorUnDefinied.
    /// </summary>
    public CursorType CursorSupport()
    {
        bool softwareSupport = false;
        bool hardwareSupport = false;


        if(softwareCursorTexture != null && softwareCursorTexture.Length>0)
            softwareSupport = true;

        if(hardwareCursorTexture != null && hardwareCursorTexture.Length>0)
            hardwareSupport = true;



        if (softwareSupport && hardwareSupport)
            return CursorType.SoftwareHardware;


        if (softwareSupport)
            return CursorType.SoftwareOnly;


        if (hardwareSupport)
            return CursorType.HardwareOnly;


        return CursorType.CursorUnDefinied;
    }


    /// <summary>
    /// Only a null array is rejected. An empty array is stored, but CursorSupport then reports no
    /// software support.
    /// </summary>
    public bool FactorySoftwareCursor(Texture2D[] textures, float fps, Vector2 offset, string ID = "")
    {
        if (textures == null)
            return false;

        cursorID = ID;
        softwareCursorTexture = textures;
        // A negative fps is clamped, so -5 becomes 0.
        softwareCursorsFPS = Mathf.Max(0f, fps);
        softwareCursorOffset = offset;


        // deny the hardware
        hardwareCursorTexture = null;
        hardwareCursorsFPS = 0f;
        hardwareCursorOffset = Vector2.zero;

        return true;
    }


    public bool FactorySoftwareCursorWithOneTexture(Texture2D texture, Vector2 offset, string ID = "")
    {
        if(texture == null)
            return false;

        // Wraps the texture in a one-frame array with fps 0.
        return FactorySoftwareCursor(new Texture2D[] { texture }, 0f, offset, ID);
    }




    /// <summary>
    /// After this call, CursorSupport returns CursorUnDefinied.
    /// </summary>
    public void ClearCursorDescriptor()
    {
        cursorID = string.Empty;

        softwareCursorTexture = null;
        softwareCursorsFPS = 0f;
        softwareCursorOffset = Vector2.zero;

        hardwareCursorTexture = null;
        hardwareCursorsFPS = 0f;
        hardwareCursorOffset = Vector2.zero;
    }
}
