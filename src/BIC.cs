/*
 * Collects the reasons a build is invalid in one shared static list. Add keeps each reason at most
 * once, in the order it was first added. Because the list is static, entries stay there between
 * calls until Clear empties it.
 */
using System;
using System.Collections.Generic;

public static class BIC
{
    public enum BUILD_INVALID_REASON
    {
        NULL,
        REQ_FLOOR,
        MAP_BORDER,
        REQ_DF,
        REQ_WF,
        BLOCKED,
        REQ_WALL,
        Y3,
        REQ_FENCE_BESIDE,
        REQ_WALL_BESIDE,
        JOB_ACCESS_BLOCKED,
        REQ_ROOF,
        REQ_ROOF_BESIDE,
        NO_MINERAL_RESOURCE,
        DEEP_PIPE_BLOCKED,
        WRONG_EXTRACTION_MACHINE,
        NEEDS_TERRAIN,
        MINEJOB_UNDER,
        MINEJOB_OVER,
        REACTOR_REQUIRED,
        REACTOR_ALREADY_HAVE,
        CONSTRUCTION_TOO_HOT,
        MAX_COUNT_REACHED,
        INVALID_FLOOR,
        CONNECTION_INVALID,
    }

    public static List<BUILD_INVALID_REASON> BICS = new List<BUILD_INVALID_REASON>();

    public static void Clear()
    {
        BICS.Clear();
    }

    public static void Add(BUILD_INVALID_REASON reason)
    {
        // Contains scans the list, so adding a reason twice keeps a single entry. For example,
        // Add(BLOCKED) followed by Add(BLOCKED) leaves a count of one.
        if (BICS.Contains(reason) == false)
        {
            BICS.Add(reason);
        }
    }
}
