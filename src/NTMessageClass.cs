/*
 * Two network message classes each carry one NTS_AIMPControlPing value, writing and reading it
 * through the same generated serializer pair, so both share one wire format.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class NTMS_AIMPControlPing : NTMessageBase
{
	public NTMS_AIMPControlPing() { }

	public override void Serialize(NetworkWriter writer)
	{
		Unity.GeneratedNetworkCode._WriteNTS_AIMPControlPing_None(writer, NTS_AIMPControlPing);
	}

	public override void Deserialize(NetworkReader reader)
	{
		// Replaces the field with the value the matching generated reader builds, so it must
		// mirror what Serialize wrote.
		NTS_AIMPControlPing = Unity.GeneratedNetworkCode._ReadNTS_AIMPControlPing_None(reader);
	}
}

public partial class NTMC_AIMPControlPing : NTMessageBase
{
	public NTMC_AIMPControlPing() { }

	public override void Serialize(NetworkWriter writer)
	{
		Unity.GeneratedNetworkCode._WriteNTS_AIMPControlPing_None(writer, NTS_AIMPControlPing);
	}

	public override void Deserialize(NetworkReader reader)
	{
		// Uses the same reader as NTMS_AIMPControlPing.
		NTS_AIMPControlPing = Unity.GeneratedNetworkCode._ReadNTS_AIMPControlPing_None(reader);
	}
}
