// Stand-in for TextMesh Pro (TMPro): TextAlignmentOptions, where a text sits in its box. Each value is a horizontal
// part (low byte: left 1, center 2, right 4, justified 8, flush 16, geometry center 32) joined with a vertical part
// (top 256, middle 512, bottom 1024, baseline 2048, midline 4096, capline 8192).
namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft = 256 | 1,
        Top = 256 | 2,
        TopRight = 256 | 4,
        TopJustified = 256 | 8,
        TopFlush = 256 | 16,
        TopGeoAligned = 256 | 32,

        Left = 512 | 1,
        Center = 512 | 2,
        Right = 512 | 4,
        Justified = 512 | 8,
        Flush = 512 | 16,
        CenterGeoAligned = 512 | 32,

        BottomLeft = 1024 | 1,
        Bottom = 1024 | 2,
        BottomRight = 1024 | 4,
        BottomJustified = 1024 | 8,
        BottomFlush = 1024 | 16,
        BottomGeoAligned = 1024 | 32,

        BaselineLeft = 2048 | 1,
        Baseline = 2048 | 2,
        BaselineRight = 2048 | 4,
        BaselineJustified = 2048 | 8,
        BaselineFlush = 2048 | 16,
        BaselineGeoAligned = 2048 | 32,

        MidlineLeft = 4096 | 1,
        Midline = 4096 | 2,
        MidlineRight = 4096 | 4,
        MidlineJustified = 4096 | 8,
        MidlineFlush = 4096 | 16,
        MidlineGeoAligned = 4096 | 32,

        CaplineLeft = 8192 | 1,
        Capline = 8192 | 2,
        CaplineRight = 8192 | 4,
        CaplineJustified = 8192 | 8,
        CaplineFlush = 8192 | 16,
        CaplineGeoAligned = 8192 | 32
    }
}
