/*
 * Keeps an editable copy of a texture's pixels and a separate output texture built from it. ReInit
 * records each pixel's start colour. SetPixelBurnedAt blends a colour over one pixel and
 * re-uploads through Apply. InterPolate recomputes an unchanged pixel from its changed neighbours,
 * which GetSouraundingTerrainMapPixel finds. Apply uploads TexColors, so a colour reaches the
 * texture only once it is written there.
 */
using System.Collections.Generic;
using UnityEngine;

public class TerrainTexColorMap
{
    public int Width;
    public int Height;
    /// <summary>
    /// One entry per pixel in the same row-major order as TexColors, so pixel (x, y) sits at x + y
    /// * Width.
    /// </summary>
    public TerrainTexColorPixel[] TexColorPixels;
    public Color[] TexColors;
    public Texture2D Texture;
    public List<int> terrainTexColorPixelsReturn0 = new List<int>();
    public List<int> terrainTexColorPixelsReturn1 = new List<int>();


    public TerrainTexColorMap()
    {
    }

    public void ReInit(Texture2D texture2d)
    {
        Width = (int)texture2d.width;
        Height = (int)texture2d.height;
        TexColorPixels = new TerrainTexColorPixel[Width * Height];
        TexColors = texture2d.GetPixels();
        for (int i = 0; i < TexColors.Length; i++)
        {
            TexColorPixels[i] = new TerrainTexColorPixel();
            TexColorPixels[i].ColorStart = TexColors[i];
            TexColorPixels[i].ColorCurrent = TexColors[i];
        }
        // The output texture has no alpha channel and no mipmaps, and its pixels come from Apply
        // rather than from the source texture.
        Texture = new Texture2D(Width, Height, TextureFormat.RGB24, false);
        Apply();
    }

    public void SetPixelBurnedAt(int x, int y, Color color)
    {
        var index = x + y * Width;
        // Only the flat index is checked, so x equal to Width with y 0 lands on index Width, which
        // is pixel (0, 1).
        if (index < 0 || index >= TexColorPixels.Length)
        {
            return;
        }
        TexColorPixels[index].IsChanged = true;
        TexColorPixels[index].ColorWant = color;
        // Blends by the colour's own alpha over the start colour, not the current one, so repeated
        // burns replace rather than stack: start (1,0,0,1) with black at alpha 0.25 gives
        // (0.75,0,0,0.8125).
        TexColorPixels[index].ColorCurrent = TexColorPixels[index].ColorStart * (1f - color.a) + color * color.a;
        TexColors[index] =  TexColorPixels[index].ColorCurrent;
        // Uploads the whole pixel array on every single call.
        Apply();


    }

    public class TerrainTexColorPixel
    {
        public bool IsChanged;
        public Color ColorStart = default(Color);
        public Color ColorWant = default(Color);
        public Color ColorCurrent = default(Color) ;
    }
    public void Apply()
    {
        Texture.SetPixels(TexColors);
        Texture.Apply();
    }
    /// <summary>
    /// Changed pixels keep their burn colour. Other pixels restart from the start colour and lerp
    /// 1/8 toward the wanted colour of each changed neighbour. This does not update TexColors or
    /// the texture.
    /// </summary>
    public void InterPolate(int index)
    {
        if (TexColorPixels[index].IsChanged)
        {
            return;
        }
        TexColorPixels[index].ColorCurrent = TexColorPixels[index].ColorStart;
        var souraundings = GetSouraundingTerrainMapPixel(index, terrainTexColorPixelsReturn1);
        for (int i = 0; i < souraundings.Count; i++)
        {
            if (!TexColorPixels[souraundings[i]].IsChanged)
            {
                continue;
            }
            // Each changed neighbour lerps again from the result so far: two neighbours wanting 1
            // over a start of 0 give 0.125, then 0.234.
            TexColorPixels[index].ColorCurrent = Color.Lerp(TexColorPixels[index].ColorCurrent, TexColorPixels[souraundings[i]].ColorWant, 0.125f);
        }
    }
    public List<int> GetSouraundingTerrainMapPixel(int index,List<int> terrainTexColorPixelsReturn)
    {
        

        var x = index % Width;
        var y = index / Width;

        // Neighbours off the grid are marked -1 and skipped, so in a grid at least 2 by 2 the
        // corner pixel 0 yields indices 1, Width and Width + 1, and an interior pixel yields
        // eight.
        int index0 = (x == 0) ? -1 : index - 1;
        int index1 = (x == Width - 1) ? -1 : index + 1;
        int index2 = (y == 0) ? -1 : index - Width;
        int index3 = (y == Height - 1) ? -1 : index + Width;
        int index4 = (x == 0 || y == 0) ? -1 : index - Width - 1;
        int index5 = (x == 0 || y == Height - 1) ? -1 : index + Width - 1;
        int index6 = (x == Width - 1 || y == 0) ? -1 : index - Width + 1;
        int index7 = (x == Width - 1 || y == Height - 1) ? -1 : index + Width + 1;
        // Clears the caller's list and returns that same instance, so a result must be copied
        // before the list is passed in again.
        terrainTexColorPixelsReturn.Clear();
        if (index0 != -1)
        {
            terrainTexColorPixelsReturn.Add(index0);
        }
        if (index1 != -1)
        {
            terrainTexColorPixelsReturn.Add(index1);
        }
        if (index2 != -1)
        {
            terrainTexColorPixelsReturn.Add(index2);
        }
        if (index3 != -1)
        {
            terrainTexColorPixelsReturn.Add(index3);
        }
        if (index4 != -1)
        {
            terrainTexColorPixelsReturn.Add(index4);
        }
        if (index5 != -1)
        {
            terrainTexColorPixelsReturn.Add(index5);
        }
        if (index6 != -1)
        {
            terrainTexColorPixelsReturn.Add(index6);
        }
        if (index7 != -1)
        {
            terrainTexColorPixelsReturn.Add(index7);
        }

        return terrainTexColorPixelsReturn;
    }
}
