using System.Collections.Generic;

/// <summary>
/// Jobs a creature's last job suggests for afterwards, tried first when the creature looks for a
/// new job (NpcJobController.SearchUpdate). Now: carrying the carcass of a hunted animal, or the
/// container a shot dropped, to a storage zone.
/// </summary>
public class CreartureJobRecommendationController
{
	private Creature creature;

	private List<ItemContainer> itemContainersToZone = new List<ItemContainer>();

	public void Init(Creature creature)
	{
		this.creature = creature;
		this.itemContainersToZone.Clear();
	}

	/// <summary>
	/// Recommends carrying this container to a zone.
	/// </summary>
	public void AddReJobTransportItemToZone(ItemContainer itemContainer)
	{
		if (itemContainer == null || this.itemContainersToZone.Contains(itemContainer))
		{
			return;
		}
		this.itemContainersToZone.Add(itemContainer);
	}

	/// <summary>
	/// Starts the first recommended job that can be done now; recommendations tried are used up,
	/// whether they worked or not. Only Npcs carry items.
	/// </summary>
	public void TryExecute()
	{
		Npc npc = this.creature as Npc;
		if (npc == null)
		{
			this.itemContainersToZone.Clear();
			return;
		}
		while (this.itemContainersToZone.Count != 0)
		{
			ItemContainer itemContainer = this.itemContainersToZone[0];
			this.itemContainersToZone.RemoveAt(0);
			if (itemContainer == null || itemContainer.ItemContainerStatusController.IsDestroyed)
			{
				continue;
			}
			JobSelectInfo jobSelectInfo = NpcJobTransportItemToZone.CreateJobSelectInfo(npc, itemContainer);
			if (!jobSelectInfo.IsInvalid())
			{
				MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportItemToZone((NTS_NpcJobTransportItemToZoneInit)jobSelectInfo.NTS);
				return;
			}
		}
	}
}
