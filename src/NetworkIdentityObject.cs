/// <summary>
/// An object of the game world with a network identity (NTIdentity), the same on every machine:
/// creatures are. Locks and progress locks keep such an object as their holder, so every machine
/// can tell who holds them.
/// </summary>
public interface NetworkIdentityObject
{
}
