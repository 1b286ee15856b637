/*
 * Holds a creature's attribute speed modules, attribute, trait and expectation lists, and answers
 * trait-based queries about moods and SR IDs. InitBase must run first to bind the Creature that
 * the network test methods dereference. The host calls UpdateAttributeController each tick to
 * advance the speed modules with game time. TestServer and TestClient pass one debug attribute
 * between server and client.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;
using System;
using Debug = UnityEngine.Debug;
using System.Linq;

public class CreatureAttributeController : MonoBehaviour {
	//CORE FUNCTIONALITY========================================================================================================================================
	public Creature Creature;

	//Attributes
		public NpcAttributeSpeedModule NpcAttributeSpeedModuleRunSpeed = new NpcAttributeSpeedModule();
		public NpcAttributeSpeedModule NpcAttributeSpeedConsume = new NpcAttributeSpeedModule();
		public List<NpcAttributeInfo> NpcAttributeInfos = new List<NpcAttributeInfo>();

	//Traits
		public List<NpcTraitInfo> NpcTraitInfos = new List<NpcTraitInfo>();

	//Expectations
		public List<NpcExpectationInfoContainer> NpcExpectationInfos = new List<NpcExpectationInfoContainer>();


	//Debug
		private NpcAttributeInfo NpcAttInfoTest = new NpcAttributeInfo() {AttrType = NpcAttributeManager.ATT_MOD.COMBAT_RANGE_SPEED, Value = 0.5f, AttrCause = NpcAttributeManager.ATT_MOD_CAUSE.SENILITY};

	//Internal===================================================================================================================================================================
		public void InitBase (Creature creature) {
			Creature = creature;
		}

		public virtual void UpdateAttributeController() {
			// Both speed modules are advanced with the same game-time value on each call.
			NpcAttributeSpeedModuleRunSpeed.UpdateController(NTTimeManager.NTTimeGame);
			NpcAttributeSpeedConsume.UpdateController(NTTimeManager.NTTimeGame);
        }

	//=============================================================================================================================
	public void TestServer() {
		if (NTSettings.IsServer()) {
			// The last argument is true only while the debug attribute info is absent from
			// NpcAttributeInfos.
			MainManager.NetworkMainManager.NetworkMainClient.SendTest(Creature.NTIdentity.ID, NTTimeManager.NTTimeGame, !NpcAttributeInfos.Contains(NpcAttInfoTest));
		}
	}
	public void TestClient(NTMS_Test n) {
		// Applies the debug attribute using the time and value carried by the message, then hands
		// the creature to TryReInitExistingCreatureS.
		NpcAttributeManager.AddNpcAttributeInfoTest(Creature, NpcAttInfoTest, n.NTTime, n.Value);

		PlayerNpcController.TryReInitExistingCreatureS(Creature);
	}

	/// <summary>
	/// The base version returns the range unchanged, so subclasses can adjust it by overriding.
	/// </summary>
	public virtual float GetViewRange(float value) {
		return value;
	}

	public bool HasTrait(NpcTraitManager.TRAIT_TYPE traitType) {

		// Linear scan that returns on the first matching trait, so an empty trait list yields
		// false.
		foreach(var npcTraitInfo in NpcTraitInfos) {
			if (npcTraitInfo.TraitType == traitType) return true;
		}

		return false;
	}
	/// <summary>
	/// One trait that discards the mood ID is enough to exclude it, even when other traits do not
	/// list it.
	/// </summary>
	public bool IsMoodIDExcluded(int id) {
		foreach(var npcTraitInfo in NpcTraitInfos) {
			if (npcTraitInfo.DiscardedMoodIDs.Contains(id)) return true;
		}

		return false;
	}

	public bool IsSRIDExcluded(int id) {
		foreach(var npcTraitInfo in NpcTraitInfos) {
			if (npcTraitInfo.NpcTraitRelationShipInfo.DiscardedSRIDs.Contains(id)) return true;
		}

		return false;
	}

	/// <summary>
	/// Like IsSRIDExcluded, but it checks each trait's ImpactedSRIDs instead of its DiscardedSRIDs.
	/// </summary>
	public bool IsSRIDImpacted(int id) {
		foreach(var npcTraitInfo in NpcTraitInfos) {
			if (npcTraitInfo.NpcTraitRelationShipInfo.ImpactedSRIDs.Contains(id)) return true;
		}

		return false;
	}
}
