/// <summary>
/// Plain settings holder with defaults: two timeouts of 30, a minimum of 50 and a 0.45 factor.
/// </summary>
public class AIAnimalHerdAttackEventInfo
{
	public float TimeQuitEventAttackDirect = 30f;

	public float TimeQuitEventAttackPlants = 30f;

	public int MinPlantsToDestroy = 50;

	public float PlantsToDestroyFactor = 0.45f;
}
