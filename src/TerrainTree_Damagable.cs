/// <summary>
/// A tree can be damaged (cut) through its TerrainTreeStatusController, which passes the tree on as
/// an IDamagable.
/// </summary>
public partial class TerrainTree : IDamagable
{
}
