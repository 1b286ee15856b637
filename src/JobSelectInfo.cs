using UnityEngine;

/// <summary>
/// The outcome of asking whether a creature can do a job: the job kind, the network init (NTS)
/// that starts it when valid, a text for the action menus and, when invalid, the reason code.
/// A "null" result means there is nothing to offer at all (not shown in menus); invalid results
/// carry a message explaining why the job cannot be done now.
/// The Ret* methods set the state and return the same object so that builders can end with
/// "return jobSelectInfo.RetValid();".
/// </summary>
public class JobSelectInfo
{
	public JobInfo JobInfo;

	/// <summary>
	/// The job's init message (NTS_...Init), typed at run time: callers cast it back, pass it on to
	/// the job's send method, or read its fields.
	/// </summary>
	public dynamic NTS;

	public string Msg = string.Empty;

	public bool IsValid;

	public bool IsNull;

	private JVF.INVALID jvfInvalid;

	public JobSelectInfo()
	{
	}

	public JobSelectInfo(JobInfo jobInfo)
	{
		this.JobInfo = jobInfo;
	}

	/// <summary>
	/// A result with nothing in it: not valid and not shown.
	/// </summary>
	public static JobSelectInfo Null()
	{
		return new JobSelectInfo().RetNull();
	}

	/// <summary>
	/// Anything that is not valid counts as invalid, null results included, so
	/// "if (!IsInvalid()) send NTS" never sends an empty result.
	/// </summary>
	public bool IsInvalid()
	{
		return !this.IsValid;
	}

	public JVF.INVALID GetJVFInvalid()
	{
		return this.jvfInvalid;
	}

	public JobSelectInfo RetNull()
	{
		this.IsNull = true;
		this.IsValid = false;
		return this;
	}

	public T RetNull<T>() where T : JobSelectInfo
	{
		return (T)this.RetNull();
	}

	public JobSelectInfo RetValid()
	{
		this.IsNull = false;
		this.IsValid = true;
		return this;
	}

	public JobSelectInfo RetValidWithMsg(string msg)
	{
		this.Msg = msg;
		return this.RetValid();
	}

	public JobSelectInfo RetInvalidWithMsg(string msg, JVF.INVALID invalid)
	{
		this.IsNull = false;
		this.IsValid = false;
		this.Msg = msg;
		this.jvfInvalid = invalid;
		return this;
	}

	public override string ToString()
	{
		string state = this.IsNull ? "NULL" : (this.IsValid ? "VALID" : "INVALID");
		string type = (this.JobInfo != null && this.JobInfo.TypeJob != null) ? this.JobInfo.TypeJob.Name : "-";
		return type + " " + state + " " + this.Msg;
	}

	// Message endings appended to a job's menu text to say why it cannot be done (or what it
	// will do).

	public static string MSG_NOPATH = " (no path)";

	public static string MSG_NOMAIN = " (no colonist selected)";

	public static string MSG_BUSY = " (busy)";

	public static string MSG_INTERACTING = " (interacting)";

	public static string MSG_COMBATSTATE = " (in combat)";

	public static string MSG_ALREADY_ACTIVE = " (already active)";

	public static string MSG_FORBIDDEN = " (forbidden)";

	public static string MSG_D_IGNORE_FORBID = " (ignores forbidden)";

	public static string MSG_NOITEM = " (no item)";

	public static string MSG_NOAMMO = " (no ammo)";

	public static string MSG_AMMOFULL = " (ammo full)";

	public static string MSG_NOMARK = " (not marked)";

	public static string MSG_NOTHING_TO_MEDICATE = " (nothing to treat)";

	public static string MSG_WRONG_MEDICINE = " (wrong medicine)";

	public static string MSG_NOT_IN_BED = " (not in bed)";

	public static string MSG_NOT_POSSIBLE = " (not possible)";

	public static string MSG_NOT_VISIBLE = " (not visible)";

	public static string MSG_NOT_TRANSPORTABLE_WEIGHT = " (too heavy to carry)";

	public static string MSG_NO_INTERACTPARTNER = " (no partner)";

	public static string MSG_ONWAYTO_MARKETTABLE = " (on the way to the market table)";

	public static string MSG_RS_PARTNER_THIS = " (already has a partner)";

	public static string MSG_ALL_USED = " (all in use)";

	public static string MSG_BC_DEAVTIVATED_BY_NT_PLAYER = " (deactivated by another player)";

	/// <summary>
	/// " (used by NAME)"; the user is whatever holds the lock (a creature or another object).
	/// </summary>
	public static string MSG_USED(object user)
	{
		return " (used by " + JobSelectInfo.NameOf(user) + ")";
	}

	public static string MSG_RS_PARTNER_OTHER(Npc npcTarget)
	{
		return " (" + JobSelectInfo.NameOf(npcTarget) + " already has a partner)";
	}

	/// <summary>
	/// Time left until the job becomes possible, in the game's usual time format.
	/// </summary>
	public static string MSG_TIMER(float secondsLeft)
	{
		return " (" + NTTimeManager.ConvertToCoolMappedValue(secondsLeft) + ")";
	}

	/// <summary>
	/// Names a setting (a trait, a mode) that prevents or enables the job.
	/// </summary>
	public static string MSG_SET(string setting)
	{
		return " (" + setting + ")";
	}

	/// <summary>
	/// A chance given as 0..1, shown as a percentage with one decimal.
	/// </summary>
	public static string MSG_CHANCE_PERCENT_1D(float chance01)
	{
		return " (" + (chance01 * 100f).ToString("0.0") + "%)";
	}

	public static string MSG_NOT_IN_RANGE(float rangeMax, Creature creature)
	{
		return " (not in range of " + JobSelectInfo.NameOf(creature) + ": max " + rangeMax.ToString("0.0") + ")";
	}

	private static string NameOf(object obj)
	{
		Creature creature = obj as Creature;
		if (creature != null)
		{
			return creature.CreatureControlInfo.FirstName;
		}
		return (obj == null) ? "?" : obj.ToString();
	}
}
