using UnityEngine;


public partial struct TFlightPath
{

    /// <summary>
    /// ShooterNetworkingFrame - Converts more heavy TFlightPath into the more lightweight NTS variant.
    /// The NTS struct can be easily sent accross the network as it implements the INT_Shooter Interface and 
    /// can be serialized using AccuSerialize.
    /// </summary>
    public partial struct NTS_FlightPath
    {
        /// <summary>
        /// Copies only position, rotation, target point, angle and speed. PositionTarget and IsNull
        /// are not sent.
        /// </summary>
        public static TFlightPath.NTS_FlightPath ConvertFrom(TFlightPath flightPath)
        {
            return new TFlightPath.NTS_FlightPath()
            {
                Position = flightPath.Position,
                Rotation = flightPath.Rotation,
                FTargetPoint = flightPath.FTargetPoint,
                Angle = flightPath.Angle,
                Speed= flightPath.Speed
            };
        }

        /// <summary>
        /// IsNull is forced to false, and PositionTarget is left at its default because it is never
        /// sent.
        /// </summary>
        public static TFlightPath ConvertTo(TFlightPath.NTS_FlightPath nts)
        {
            return new TFlightPath()
            {
                Position = nts.Position,
                Rotation = nts.Rotation,
                FTargetPoint = nts.FTargetPoint,
                Angle = nts.Angle,
                Speed = nts.Speed,

                IsNull = false
            };
        }
    }

    /// <summary>
    /// Unlike the network form, the save keeps PositionTarget and IsNull, so a Null path survives a
    /// save and load.
    /// </summary>
    public SaveFlightPath Save()
    {
        return new SaveFlightPath()
        {
            Position = Position,
            Rotation = Rotation,
            FTargetPoint = FTargetPoint,
            PositionTarget = PositionTarget,
            Angle = Angle,
            Speed = Speed,
            IsNull = IsNull,
        };
    }

    public void Load(SaveFlightPath save)
    {
        Position = save.Position;
        Rotation = save.Rotation;
        FTargetPoint = save.FTargetPoint;
        PositionTarget = save.PositionTarget;
        Angle = save.Angle;
        Speed = save.Speed;
        IsNull = save.IsNull;
    }

    public static TFlightPath Null()
    {
        return new TFlightPath()
        {
            IsNull = true,
        };
    }

    // Input target & shooter position, it will output x & y coordinates used in shooting calculation
    // x: the 2D distance between the two points
    // y: the up/down direction between the two points, which will seperate their angle result within this quadrant
    // https://i.imgur.com/Ee2cKH5.png
    public static Vector2 GetXYCoords(Vector3 startPosition, Vector3 targetPosition) {
        float dist = Vector3.Distance(startPosition, targetPosition);
        float dist_y = targetPosition.y - startPosition.y;
        // Horizontal distance from Pythagoras. Example: a distance of 5 and a height difference of
        // 3 give x = 4.
        float dist_x = Mathf.Sqrt(dist * dist - dist_y * dist_y);
        return new Vector2(dist_x, dist_y);
    }

    // Either pick high valid angle within the quadrant, or lower one
    public void SetHighAngle(Vector2 a)
    {
        // NaN means no real solution exists for that root. 90 degrees is the fallback when neither
        // root is valid.
        if (!float.IsNaN(a.x))
        {
            Angle = a.x;
        }
        else if (!float.IsNaN(a.y))
        {
            Angle = a.y;
        }
        else
        {
            Angle = 90f;
        }
    }

    // Either pick high valid angle within the quadrant, or lower one
    public void SetLowAngle(Vector2 a)
    {
        if (!float.IsNaN(a.y))
        {
            Angle = a.y;
        }
        else if (!float.IsNaN(a.x))
        {
            Angle = a.x;
        }
        else
        {
            Angle = 90f;
        }
    }

    // outputs the 2 possibles angles for the shot to reach desired target.
    // x: positive angle
    // y: negative angle
    public static Vector2 GetShootAngles(Vector2 t, float v) {
        // Gravity is a positive constant here. It is not read from Unity's physics settings.
        float g = 9.81f;         // gravity. it could be greater or smaller than 0 in unity, taking abs value here because 
                                 // we only care about direction/dist later
        float vv = v * v;
        float x = g * t.x;
        // The discriminant v^4 - g(g·x² + 2·y·v²). It is negative when the target is out of reach
        // at speed v, which makes both angles NaN. An x of 0 also divides by zero.
        float c = Mathf.Sqrt(vv * vv - g * (g * t.x * t.x + 2f * t.y * v * v));
        return new Vector2(
            Mathf.Atan((vv + c) / x) * Mathf.Rad2Deg,
            Mathf.Atan((vv - c) / x) * Mathf.Rad2Deg
        );
    }

    // outputs the speed that has to be applied to reach the desired target with the input angle
    public static float GetShootSpeed(Vector2 t, float a) {
        float g = 9.81f;
        float top = t.x * t.x * g;
        // Example: with x = 10, y = 0 and a = 45°, bot = 10, top = 981, so the speed is √98.1,
        // about 9.9. The result is NaN when bot is not positive.
        float bot = t.x * Mathf.Sin(2f * a * Mathf.Deg2Rad) - 2f * t.y * Mathf.Cos(a * Mathf.Deg2Rad) * Mathf.Cos(a * Mathf.Deg2Rad);
        return Mathf.Sqrt(top / bot);
    }

    // Example:
    // Drone rotation (upwards) local y, projectile moves linearly on local z.

    // Converts projectile position in local space to global space using the stored global rotation
    // of the shooter.
    public static Vector3 GetGlobalPositionAtTime(TFlightPath t, float time) {
        // Get position in local space relative to the shooter
        Vector2 localPos = GetPointAtTime(t, time);

        // y-axis: Add the up/down value of the projectile's position.
        //     It has to be added because the shooter may be pitched, which wouldn't be represented
        //     using a -/+ calculation
        // z-axis: Align the horizontal value with the shooter's forward axis
        // rotate localPos into global space for the applied rotation, and add the shooter's position
        // this changes the values accordingly depending on the global rotation of the shooter
        Vector3 globalPosition = t.Rotation * new Vector3(0, localPos.y, -localPos.x) + t.Position;
        return globalPosition;
    }

    // outputs the projectile's relative position at a given time
    // x: the path between shooter global position and local path of the projectile
    // y: the up/down direction towards the target theoretically at this point in time.
    //    This is a theoretical 2D value relative to the flightpath, independent from shootingangles (pitch)
    public static Vector2 GetPointAtTime(TFlightPath t, float time) {
        float flying_x = t.Speed * time * Mathf.Cos(t.Angle * Mathf.Deg2Rad);
        // Standard projectile motion under a gravity of 9.81 with no drag, starting at the origin.
        float flying_y = t.Speed * time * Mathf.Sin(t.Angle * Mathf.Deg2Rad) - (9.81f * time * time) / 2f;
        return new Vector2(flying_x, flying_y);
    }

    // outputs the Y value for any input float factor (0f-1f)
    // y: the y value corresponding to the given factor - used to create variable data points for line renderer.
    public static Vector2 GetPointYFromX(TFlightPath t, float factor) {
        // The factor is clamped so that sampled points stay between the shooter and
        // FTargetPoint.x.
        factor = Mathf.Clamp01(factor);
        float x = t.FTargetPoint.x * factor;
        // This is zero at a 90 degree angle, which makes y infinite or NaN.
        float speed2 = 2f * t.Speed * t.Speed *
            Mathf.Cos(t.Angle * Mathf.Deg2Rad) *
            Mathf.Cos(t.Angle * Mathf.Deg2Rad);
        float y = Mathf.Tan(t.Angle * Mathf.Deg2Rad) * x - (9.81f / speed2) * x * x;
        return new Vector2(x, y);
    }
}
