using UnityEngine;

/// <summary>
/// A table where creatures meet: a market table staffed by a trader NPC that colonists visit, or
/// the multiplayer trading table of a player. The trader and the visitor each hold one lock; the
/// first job block of the table is the trader's place, the second the visitor's.
/// </summary>
public class BuildComponentInteraction : BuildComponent
{
    public enum TABLE_TYPE { MARKET_TABLE, MP_TRADING }

    /// <summary>
    /// Same values as TABLE_TYPE; the job code names the market table through this name.
    /// </summary>
    public static class TABLETYPE
    {
        public const TABLE_TYPE MARKET_TABLE = TABLE_TYPE.MARKET_TABLE;
        public const TABLE_TYPE MP_TRADING = TABLE_TYPE.MP_TRADING;
    }

    [SerializeField]
    public TABLE_TYPE TableType;

    /// <summary>
    /// Sign shown on a trading table while offers for its owner are open.
    /// </summary>
    [SerializeField]
    private GameObject goPlayerTradeOfferSign;

    public TProgressLock TProgressLockInteractionTrader = new TProgressLock();
    public TProgressLock TProgressLockInteractionYou = new TProgressLock();

    /// <summary>
    /// The NPC trading at the table, null while nobody staffs it.
    /// </summary>
    public Npc NpcTrader;

    /// <summary>
    /// Trading table settings: allies may trade here, allies may make offers.
    /// </summary>
    public bool IsAlliedAllowedTrade = true;
    public bool IsAlliedAllowedOffers = true;

    public void SetUpFromNpcTrader(Npc npc)
    {
        this.NpcTrader = npc;
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }

    public void NTStateUpdateFromNTS(NTS_StateUpdateBuildComponentInteraction nts)
    {
        this.IsAlliedAllowedTrade = nts.IsAlliedAllowedTrade;
        this.IsAlliedAllowedOffers = nts.IsAlliedAllowedOffers;
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }

    /// <summary>
    /// Shows the offer sign while any open multiplayer trade offer goes to or comes from the
    /// table's owner.
    /// </summary>
    public void CheckPlayerTradeOfferSign()
    {
        bool isOffer = false;
        if (this.TableType == TABLE_TYPE.MP_TRADING)
        {
            foreach (AIPlayerMPTradeInfo tradeInfo in AITradeManager.AIPlayerMPTradeInfos)
            {
                if (tradeInfo.AIPlayerReceive.OwnerID == this.NTIdentity.OwnerID || tradeInfo.AIPlayerOffer.OwnerID == this.NTIdentity.OwnerID)
                {
                    isOffer = true;
                    break;
                }
            }
        }
        if (this.goPlayerTradeOfferSign != null)
        {
            this.goPlayerTradeOfferSign.SetActive(isOffer);
        }
    }

    public TerrainBlock GetValidTerrainBlockForNpcJobActionMarketTableTrader(MoveController moveController, out float endRotation)
    {
        return this.GetTerrainBlockOfJobAction(0, out endRotation);
    }

    public TerrainBlock GetValidTerrainBlockForNpcJobActionMarketTableYou(MoveController moveController, out float endRotation)
    {
        return this.GetTerrainBlockOfJobAction(1, out endRotation);
    }

    /// <summary>
    /// The job block at the index (the last one when the table has fewer), with the y-angle to
    /// face the table; null and -1 when the table has no job block.
    /// </summary>
    private TerrainBlock GetTerrainBlockOfJobAction(int index, out float endRotation)
    {
        endRotation = -1f;
        int count = this.TerrainBlockBuildResultInfo.TerrainBlockNpcJobActionsDo.Count;
        if (count == 0)
        {
            return null;
        }
        TerrainBlocKNpcJobAction jobAction = this.TerrainBlockBuildResultInfo.TerrainBlockNpcJobActionsDo[Mathf.Min(index, count - 1)];
        if (jobAction.EndRotation != Vector3.zero)
        {
            endRotation = Quaternion.LookRotation(jobAction.EndRotation, Vector3.up).eulerAngles.y;
        }
        return jobAction.TerrainBlock;
    }

    /// <summary>
    /// Whoever staffs or visits the table is let go.
    /// </summary>
    public override void DestroyBuildComponent(long timeStamp)
    {
        base.DestroyBuildComponent(timeStamp);
        this.NpcTrader = null;
        if (this.TProgressLockInteractionTrader.IsLocked())
        {
            this.TProgressLockInteractionTrader.SetLockedNT(null, false, this.NTIdentity.OwnerID);
        }
        if (this.TProgressLockInteractionYou.IsLocked())
        {
            this.TProgressLockInteractionYou.SetLockedNT(null, false, this.NTIdentity.OwnerID);
        }
    }
}
