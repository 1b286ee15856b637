/*
 * Ties a status controller to an item container and reports that container's terrain block.
 */
using UnityEngine;

public class ItemContainerStatusController : StatusController
{
	public object LinkedAttackObject;

	public ItemContainerStatusController() {
	}
	
	public void Init(ItemContainer itemContainer) {
		ReferencedObject = itemContainer;
	}

	public override TerrainBlock GetTerrainBlockOfStatusController() {
		// Relies on ReferencedObject holding an ItemContainer, as Init stores; otherwise this
		// throws.
		return ((ItemContainer)ReferencedObject).TerrainBlock;
	}
}
