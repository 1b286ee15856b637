/// <summary>
/// Accumulates a per-player tree-cutting score and turns it into animal forest-defender events.
/// AddTreesCutValue raises the score and remembers the last non-null cut block. UpdateServer, run
/// on each player-controller update, tries a defend event at that block once the score reaches the
/// difficulty limit. MapDifficultyValue rescales the score.
/// </summary>
public class AIETTreeRemoveController
{
    public float TreesCutValue;

    public TerrainBlock TerrainBlockLastCut;

    public AIETTreeRemoveController()
    {
        
    }

    public void AddTreesCutValue(float value, TerrainBlock terrainBlockLastCut)
    {
        TreesCutValue += value;

        // A null block leaves the previous one in place.
        if (terrainBlockLastCut != null)
        {
            TerrainBlockLastCut = terrainBlockLastCut;
        }
    }

    public void MapDifficultyValue(float factor)
    {
        float oldValue = TreesCutValue;
        TreesCutValue = TreesCutValue * factor;
        Log.Writeln("TreeCutValues: " + oldValue + " | " + TreesCutValue);
    }

    public void UpdateServer(int aiPlayerID)
    {
        if (TreesCutValue >= AIDifficultyManager.DIFF_MODIFIER_ANIMAL_FOREST_DEFENDERS_LIMIT)
        {
            bool isValid = AIEventManager.TryAddAIEventAnimalDefend(aiPlayerID, 0, TerrainBlockLastCut);

            // On success the full limit is spent, so with a limit of 100 a score of 130 drops to
            // 30. On failure only the DOWN amount is removed, and the next update tries again
            // while the score stays at or above the limit.
            if (isValid)
            {
                TreesCutValue -= AIDifficultyManager.DIFF_MODIFIER_ANIMAL_FOREST_DEFENDERS_LIMIT;
            }
            else
            {
                TreesCutValue -= AIDifficultyManager.DIFF_MODIFIER_ANIMAL_FOREST_DEFENDERS_DOWN;
            }
        }
    }

    #region SAVE & LOAD

    public void Load(SaveAIETTreeRemoveController save)
    {
        TreesCutValue = save.TreesCutValue;
        TerrainBlockLastCut = NTIdentityManager.GetObjectAs<TerrainBlock>(save.TerrainBlockLastCut);
    }

    public SaveAIETTreeRemoveController Save()
    {
        SaveAIETTreeRemoveController save = new SaveAIETTreeRemoveController()
        {
            TreesCutValue = TreesCutValue,
            TerrainBlockLastCut = NTIdentityManager.GetTerrainBlockNTID(TerrainBlockLastCut)
        };

        return save;
    }

    #endregion
}
