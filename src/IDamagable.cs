/// <summary>
/// Marks world objects (trees, rocks) that a StatusController stands for, so creatures can damage
/// them; the controller keeps the object as its ReferencedObject.
/// </summary>
public interface IDamagable
{
}
