using System;
using UnityEngine;

/// <summary>
/// An image sent pixel by pixel, e.g. a player avatar.
/// </summary>
public struct NTS_Image
{
    public Int32     Width;
    public Int32     Height;
    public Color32[] Pixels;

    /// <summary>
    /// Takes the pixels of the sprite's texture. No sprite gives a 0 x 0 image.
    /// </summary>
    public static NTS_Image ConvertFrom(Sprite sprite)
    {
        if (sprite == null || sprite.texture == null)
        {
            return new NTS_Image { Width = 0, Height = 0, Pixels = new Color32[0] };
        }

        Texture2D texture = sprite.texture;
        return new NTS_Image
        {
            Width = texture.width,
            Height = texture.height,
            Pixels = texture.GetPixels32(),
        };
    }
}
