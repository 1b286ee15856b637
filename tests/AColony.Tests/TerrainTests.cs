/*
 * Tests a terrain colour map built over a texture of uniform ground: a burn blends into the
 * texture, a burn outside the map changes no pixel, and neighbour lookups are clipped at the
 * border.
 */
using UnityEngine;
using Xunit;

public class TerrainTests
{
    static TerrainTexColorMap NewMap(int width, int height, Color ground)
    {
        var texture = new Texture2D(width, height);
        var pixels = new Color[width * height];
        for (int i = 0; i < pixels.Length; i++) pixels[i] = ground;
        texture.SetPixels(pixels);
        var map = new TerrainTexColorMap();
        map.ReInit(texture);
        return map;
    }

    // A burn mark mixes the ground with the burn colour by its alpha and reaches the ground texture.
    [Fact]
    public void BurnedPixelMixesGroundAndBurnByAlphaOnTheTexture()
    {
        TerrainTexColorMap map = NewMap(4, 3, Color.white);

        map.SetPixelBurnedAt(1, 2, new Color(0f, 0f, 0f, 0.25f));

        Color burned = map.Texture.GetPixel(1, 2);
        // White blended with black at alpha 0.25 gives 1 × 0.75 + 0 × 0.25 = 0.75 per channel.
        Assert.Equal(0.75f, burned.r, 2);
        Assert.Equal(0.75f, burned.b, 2);
        Assert.Equal(Color.white, map.Texture.GetPixel(2, 1));
    }

    [Fact]
    public void BurnOutsideTheMapIsIgnored()
    {
        TerrainTexColorMap map = NewMap(2, 2, Color.white);

        map.SetPixelBurnedAt(0, 5, new Color(0f, 0f, 0f, 1f));

        Assert.DoesNotContain(map.TexColorPixels, p => p.IsChanged);
    }

    [Fact]
    public void NeighboursStopAtTheMapBorder()
    {
        TerrainTexColorMap map = NewMap(3, 3, Color.white);

        // On a 3x3 map, index 0 is a corner with three neighbours and index 1 is an edge pixel
        // with five.
        Assert.Equal(3, map.GetSouraundingTerrainMapPixel(0, map.terrainTexColorPixelsReturn0).Count);
        Assert.Equal(5, map.GetSouraundingTerrainMapPixel(1, map.terrainTexColorPixelsReturn0).Count);
        // From the centre (index 4), the order is west and east (±1), then the rows below and
        // above (±3), then the diagonals.
        Assert.Equal(new[] { 3, 5, 1, 7, 0, 6, 2, 8 }, map.GetSouraundingTerrainMapPixel(4, map.terrainTexColorPixelsReturn0));
    }
}
