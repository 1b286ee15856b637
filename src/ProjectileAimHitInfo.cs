/*
 * Describes the straight line between two status controllers' aim middle positions: the start
 * point, an unnormalized direction and its length. Create returns null when either controller is
 * missing.
 */
using UnityEngine;

public partial class ProjectileAimHitInfo
{
    public Vector3 StartPosition;
    public Vector3 Direction;
    public float Length;
    public ProjectileAimHitInfo()
    {

    }

    static public ProjectileAimHitInfo Create(Creature creature)
    {
       // Looks up both the creature's own status controller and its combat controller's current
       // target.
       return ProjectileAimHitInfo.Create(Creature.TryGetStatusControllerOfCreature(creature), Creature.TryGetCombatControllerOfCreature(creature).StatusControllerTarget);

    }

    static public ProjectileAimHitInfo Create(StatusController statusControllerMain, StatusController statusControllerTarget)
    {
        if (statusControllerMain == null || statusControllerTarget == null)
        {
            return null;
        }

        // Direction is not normalized, so its magnitude equals Length; targets 3 units apart give
        // a direction of length 3.
        Vector3 direction = statusControllerTarget.GetAimMiddlePosition() - statusControllerMain.GetAimMiddlePosition();
        float length = direction.magnitude;

        return new ProjectileAimHitInfo { StartPosition = statusControllerMain.GetAimMiddlePosition(), Direction = direction, Length = length };

    }




}
