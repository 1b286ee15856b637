/*
 * Holds an event ID, timestamp, byte interaction type, owner ID, and the interactor and target NPC
 * identities.
 */
using System;

public struct NTS_AIEventInteraction
{
	public int EventID;
	public Int64 TimeStamp;

	public byte Type; // AIEventInteraction.INTERACTIONTYPE_ID
	public int OwnerID;
	public int NTIdentityNpcInteractor;
	public int NTIdentityNpcTarget;
}
