/// <summary>
/// An animal marked to be hunted by the colonists of the job's owner.
/// </summary>
public class TerrainJobHuntAnimal : TerrainJobBase
{
    public Animal Animal;
}
