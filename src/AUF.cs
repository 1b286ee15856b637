/*
 * Finds the distance from a world position to the closest tree by scanning a fixed block of
 * terrain chunks around it and every tree stored in each chunk's tree tables.
 */
using UnityEngine;
using System.Collections.Generic;

public static class AUF
{
    public static float TryCaluclateNearestForest(Vector3 position)
    {
        // Chunks are 16 units wide and 3 tall; flooring maps negative coordinates to the
        // correct chunk, e.g. x = -5 gives -1.
        Vector3Int origin = new Vector3Int(Mathf.FloorToInt(position.x / 16f), Mathf.FloorToInt(position.y / 3f), Mathf.FloorToInt(position.z / 16f));

        // Squared distances are compared so no square root is needed per tree; one root at the end
        // gives the same minimum.
        float smallestDistSq = float.MaxValue;

        // The scan covers 5 by 25 by 5 chunks: two chunks (32 units) either side horizontally and
        // twelve chunks (36 units) up and down.
        for (int x = -2; x <= 2; x++)
        {
            for (int y = -12; y <= 12; y++)
            {
                for (int z = -2; z <= 2; z++)
                {
                    TerrainChunk3Y tc = TF.GetTerrainChunkAtIndex(new Vector3Int(origin.x + x, origin.y + y, origin.z + z));

                    if (tc == null)
                        continue;

                    if (tc.TerrainChunkTreesDict.Count == 0)
                        continue;

                    foreach (KeyValuePair<ItemTerrainTree, TerrainChunkItemTerrainTrees> kvp in tc.TerrainChunkTreesDict)
                    {
                        foreach (KeyValuePair<TerrainBlock, TerrainTree> kvp2 in kvp.Value.TerrainTrees)
                        {
                            float dist = (position - kvp2.Value.transform.position).sqrMagnitude;

                            if (dist < smallestDistSq)
                            {
                                smallestDistSq = dist;
                            }
                        }
                    }
                }
            }
        }

        // With no tree in range this returns the square root of float.MaxValue, about 1.8e19.
        return Mathf.Sqrt(smallestDistSq);
    }
}
