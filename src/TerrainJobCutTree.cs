/// <summary>
/// A tree marked to be cut down; the npc that cuts it holds the job's lock.
/// </summary>
public class TerrainJobCutTree : TerrainJobBase
{
    public TerrainTree TerrainTree;
}
