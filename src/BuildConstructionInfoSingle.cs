public partial struct BuildConstructionInfoSingle {
    public bool IsNull;

    /// <summary>
    /// Sentinel meaning no info: IsNull is true and every other field keeps its default.
    /// </summary>
    public static BuildConstructionInfoSingle Null()
    {
        return new BuildConstructionInfoSingle()
        {
            IsNull = true,
        };
    }
}
