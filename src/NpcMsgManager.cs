/*
 * Both lookups return the same constant string, whatever job section is passed in.
 */
using UnityEngine;

public class NpcMsgManager : MonoBehaviour
{
	public static string GetMsgOfJobSection(NpcJobManager.NPCJOB_SECTION npcJobSection)
	{
		return "NpcMsgManager: no";
	}

	public static string GetNpcJobSectionDiscription(NpcJobManager.NPCJOB_SECTION npcJobSection)
	{
		return "NpcMsgManager: no";
	}
}
