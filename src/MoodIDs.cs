/// <summary>
/// Defines integer ID constants. Blank lines group them into diet, death, supplies, room, hospital,
/// expectation, relationship, colonist join, burial and trade sets. No two constants share a value,
/// so any value maps back to exactly one name.
/// </summary>
public static class MoodIDs
{
	public const int SM_ITEMID_DEFENCE = 13;

	public const int ID_MEATEATER_POSITIVE = 200;
	public const int ID_MEATEATER_NEGATIVE = 201;

	/// <summary>
	/// The vegetarian pair is ordered the other way round from the meat-eater pair: the negative
	/// ID, 202, is lower than the positive ID, 203.
	/// </summary>
	public const int ID_VEGETARIAN_POSITIVE = 203;
	public const int ID_VEGETARIAN_NEGATIVE = 202;

	/// <summary>
	/// The cannibal pair is split across ranges. The negative ID, 108, falls among the colonist IDs
	/// of 100 to 130, while the positive ID, 204, sits beside the other diet IDs.
	/// </summary>
	public const int ID_CANNIBAL_NEGATIVE = 108;
	public const int ID_CANNIBAL_POSITIVE = 204;

	public const int ID_COLONIST_DIED = 209;
	public const int ID_COLONIST_BREAKDOWN_AFTER = 210;

	public const int ID_MEDICAL_SUPPLIES_LESS = 502;
	public const int ID_MEDICAL_SUPPLIES_MUCH = 503;

	public const int ID_ROOMSIZE_SMALL = 511;
	public const int ID_ROOMSIZE_LARGE = 512;
	public const int ID_ROOMBEAUTY_SMALL = 513;
	public const int ID_ROOMBEAUTY_LARGE = 514;


	public const int ID_COMMUNITYROOMSIZE_SMALL = 522;
	public const int ID_COMMUNITYROOMBEAUTY_SMALL = 523;
	public const int ID_COMMUNITYROOMENTERTAINMENT_SMALL = 524;
	public const int ID_COMMUNITYROOMITEMS = 525;

	public const int ID_HOSPITALROOMSIZE_SMALL = 528;
	public const int ID_HOSPITALROOMBEAUTY_SMALL = 529;
	public const int ID_HOSPITALROOMBEDS_SMALL = 531;
	public const int ID_WINDOWS_NOT_ENOUGH = 535;

	public const int ID_EXPECTATION_ALLMEET = 517;

	public const int ID_RELATIONSHIP_PARTNER = 537;
	public const int ID_RELATIONSHIP_MARRIAGE = 540;
	public const int ID_RELATIONSHIP_WANT_PARTNERBED = 538;
	/// <summary>
	/// This group does not share one value range: partner died, breakup and left-spaceship sit at
	/// 213 to 215, and the rest sit at 537 to 540.
	/// </summary>
	public const int ID_RELATIONSHIP_PARTNER_DIED = 213;
	public const int ID_RELATIONSHIP_RS_PARTNER_LEFT_MAP = 539;
	public const int ID_RELATIONSHIP_BREAKUP = 214;
	public const int ID_RELATIONSHIP_RS_PARTNER_LEFT_SPACESHIP = 215;

	public const int ID_COLONISTSTART_SINGLE = 100;
	public const int ID_COLONISTSTART_MULTI = 101;

	public const int ID_COLONISTREQUEST_JOIN = 111;
	public const int ID_COLONISTREQUEST_DENIED = 112;
	public const int ID_COLONISTREQUEST_TIMEOUT = 116;

	public const int ID_COLONISTNEWJOINED_SINGLE = 113;
	public const int ID_COLONISTNEWJOINED_MULTI = 114;
	public const int ID_COLONISTUNKNOWN_JOIN = 115;

	public const int ID_COLONISTOWN_BURRIED_CHEAP = 117;
	public const int ID_COLONISTOWN_BURRIED_ACCEPTABLE = 118;
	public const int ID_COLONISTOWN_DESTROYED_BUTCHER = 119;
	public const int ID_COLONISTOWN_DESTROYED_RB = 120;
	public const int ID_COLONISTOWN_ROTTING_SMELL = 121;

	public const int ID_COLONIST_BUY_JOIN = 127;
	public const int ID_COLONIST_BUY_JOIN_OTHERS = 128;
	public const int ID_COLONIST_SELL_JOIN = 129;
	public const int ID_COLONIST_SELL_JOIN_OTHERS = 130;
	public const int ID_STATUS_CAPTIVE_BY_TRADER = 532;
}
