/// <summary>
/// Research station colonists work at; it uses power or fuel like other consumers.
/// </summary>
public class BuildComponentScience : BuildComponentConsumer
{
}
