/// <summary>
/// Base of the per-chunk collections of build components that are drawn together in one mesh per
/// terrain chunk (power cables).
/// </summary>
public class BuildComponentChunkTotal
{
}
