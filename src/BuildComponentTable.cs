using UnityEngine;

/// <summary>
/// Table with seats colonists eat at; the seats are held by its TableSlotController.
/// </summary>
public class BuildComponentTable : BuildComponent
{
    [SerializeField]
    public TableSlotController TableSlotController;
}
