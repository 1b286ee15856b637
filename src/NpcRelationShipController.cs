/// <summary>
/// Relationships of a colonist: its partner side (love relationship, marriage, break-up and the
/// timers between asking and quitting) and its conversation side (talks and fights with others).
/// AIRelationShipManager reads and changes both.
/// </summary>
public class NpcRelationShipController : CreatureRelationShipController
{
	public NpcRelationShipController()
	{
	}

	public Npc Npc { get; private set; }

	public NpcRelationShipPartnerController NpcRelationShipPartnerController = new NpcRelationShipPartnerController();

	public NpcRelationShipConversationController NpcRelationShipConversationController = new NpcRelationShipConversationController();

	/// <summary>
	/// Game time the colonist's relationships started at (its creation).
	/// </summary>
	public long TimeStampInit { get; private set; }

	public override void Init(object referencedObject, long timeStamp)
	{
		base.Init(referencedObject, timeStamp);
		this.Npc = (Npc)referencedObject;
		this.TimeStampInit = timeStamp;
	}
}
