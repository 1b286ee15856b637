/*
 * Build component for either a colony stone or a demo monument, reporting placement and
 * destruction to AIEndEventManager. Type and DemoState hold its kind and demo state, and its save
 * carries no data.
 */
using UnityEngine;

public class BuildComponentColonyStone : BuildComponent
{

    public enum TYPE
    {
        COLONY_STONE,
        DEMOMONUMENT
    }

    public TYPE Type;
    public AIEndEventManager.DEMO_STATE DemoState;

    public void InitBuildComponentColonyStone()
    {
        AIEndEventManager.OnBuildComponentDemoMonumentProgressServer(this);
    }

    public void LoadBuildComponentColonyStone(SaveBuildComponentColonyStone save)
    {
    }

    public SaveBuildComponentColonyStone SaveBuildComponentColonyStone()
    {
        return new SaveBuildComponentColonyStone(){};
    }

    public override void DestroyBuildComponent(long timeStamp)
    {
        base.DestroyBuildComponent(timeStamp);
        // The manager is notified only after the base teardown has finished.
        AIEndEventManager.OnBuildComponentDemoMonumentDestroyed(this);
    }
}
