using System.Collections.Generic;

/// <summary>
/// The body parts of a creature, made from its item's PSICreatureBodyPartInfos: each has a chance
/// to be hit, a damage multiplier and bleeding and recovery multipliers. Combat draws the part a
/// hit lands on (GetStatusBodyPartByProbablityAI) and sends its ID with the injury.
/// </summary>
public class StatusBodyPartInfo
{
	/// <summary>
	/// One body part; ID is its index in the creature's list.
	/// </summary>
	public class StatusBodyPart
	{
		public int ID;

		public string TitleKey;

		public float Probability;

		public float DamageMultipler = 1f;

		/// <summary>
		/// Part of a hit's damage that bleeds out at once.
		/// </summary>
		public float DirectBleedingDamageMultiplier;

		public float BleedingSpeedMultiplier = 1f;

		public float BleedingTimeMultiplier = 1f;

		public float RecoverTimeMultiplier = 1f;

		public bool IsCritical;

		public float CriticalDifficultyMultiplier = 1f;

		public bool IsBCReactMelee;

		public StatusBodyPart()
		{
		}
	}

	/// <summary>
	/// Part of a hit's damage that bleeds out at once, at a bleeding speed multiplier of 1.
	/// </summary>
	public const float DIRECT_BLEEDING_FACTOR = 0.1f;

	public List<StatusBodyPart> StatusBodyParts = new List<StatusBodyPart>();

	/// <summary>
	/// Used when the creature's kind has no body parts: the whole body, with no multipliers.
	/// </summary>
	private readonly StatusBodyPart statusBodyPartDefault = new StatusBodyPart
	{
		ID = -1,
		TitleKey = string.Empty,
		Probability = 1f,
		DirectBleedingDamageMultiplier = StatusBodyPartInfo.DIRECT_BLEEDING_FACTOR
	};

	public StatusBodyPartInfo()
	{
	}

	public void Init(List<PSICreatureBodyPartInfo> psiBodyPartInfos)
	{
		this.StatusBodyParts.Clear();
		if (psiBodyPartInfos == null)
		{
			return;
		}
		for (int i = 0; i < psiBodyPartInfos.Count; i++)
		{
			PSICreatureBodyPartInfo psi = psiBodyPartInfos[i];
			this.StatusBodyParts.Add(new StatusBodyPart
			{
				ID = i,
				TitleKey = psi.TitleKey,
				Probability = psi.Probability,
				DamageMultipler = psi.DamageMultiplier,
				DirectBleedingDamageMultiplier = psi.BleedingSpeedMultiplier * StatusBodyPartInfo.DIRECT_BLEEDING_FACTOR,
				BleedingSpeedMultiplier = psi.BleedingSpeedMultiplier,
				BleedingTimeMultiplier = psi.BleedingTimeMultiplier,
				RecoverTimeMultiplier = psi.RevoverTimeMultiplier,
				IsCritical = psi.IsCritial,
				CriticalDifficultyMultiplier = psi.CriticalDifficultyMultiplier,
				IsBCReactMelee = psi.IsBCReactMelee
			});
		}
	}

	/// <summary>
	/// The part with the given ID; the whole body for -1 or an unknown ID.
	/// </summary>
	public StatusBodyPart GetStatusBodyPartByID(int id)
	{
		if (id < 0 || id >= this.StatusBodyParts.Count)
		{
			return this.statusBodyPartDefault;
		}
		return this.StatusBodyParts[id];
	}

	/// <summary>
	/// Draws the part a hit lands on, weighted by the parts' chances. Critical parts are harder to
	/// hit: their chance is divided by their difficulty multiplier. A building's reaction (a trap,
	/// a spike) can only hit the parts that react to buildings.
	/// </summary>
	public StatusBodyPart GetStatusBodyPartByProbablityAI(StatusController statusControllerTarget, object damageDealer, bool isBCReact)
	{
		float total = 0f;
		foreach (StatusBodyPart part in this.StatusBodyParts)
		{
			total += StatusBodyPartInfo.GetWeight(part, isBCReact);
		}
		if (total <= 0f)
		{
			return this.statusBodyPartDefault;
		}
		float random = TRandom.Range(0f, total);
		foreach (StatusBodyPart part in this.StatusBodyParts)
		{
			float weight = StatusBodyPartInfo.GetWeight(part, isBCReact);
			if (weight <= 0f)
			{
				continue;
			}
			if (random < weight)
			{
				return part;
			}
			random -= weight;
		}
		// Rounding can leave the draw just past the last weight; the last part that can be hit
		// takes it.
		for (int i = this.StatusBodyParts.Count - 1; i >= 0; i--)
		{
			if (StatusBodyPartInfo.GetWeight(this.StatusBodyParts[i], isBCReact) > 0f)
			{
				return this.StatusBodyParts[i];
			}
		}
		return this.statusBodyPartDefault;
	}

	private static float GetWeight(StatusBodyPart part, bool isBCReact)
	{
		if (isBCReact && !part.IsBCReactMelee)
		{
			return 0f;
		}
		float weight = part.Probability;
		if (part.IsCritical && part.CriticalDifficultyMultiplier > 0f)
		{
			weight /= part.CriticalDifficultyMultiplier;
		}
		return (weight > 0f) ? weight : 0f;
	}
}
