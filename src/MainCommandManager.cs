/*
 * Parses a typed console command and runs the matching game or debug action, logging whether it
 * worked. TryApplyCommand splits the text on whitespace and checks the first word. It then hands
 * the token array to one private Try* handler, and each handler reads its own arguments by
 * position. Most handlers catch their own parse and index errors and return false. Those without a
 * try block let exceptions reach the dispatcher's catch, which also marks the command as failed.
 * The static lock flag is shared state: while it is set, only language reload and the unlock
 * command get past the gate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class MainCommandManager
{
	/// <summary>
	/// Starts true, so every session begins locked. Only the unlock command in TryApplyCommand
	/// clears it, and "lc" sets it again.
	/// </summary>
	public static bool IS_CONSOLE_LOCKED = true;

	private static Dictionary<string, int> asg;

	/// <summary>
	/// One instance shared by every TryTest2 call; each call overwrites its Msg before passing it
	/// on.
	/// </summary>
	private static LogInfo.LIRotten testLogInfo = new LogInfo.LIRotten();

	/// <summary>
	/// While a game server is loading, input is dropped silently with no log line. Otherwise the
	/// text is split on whitespace, so "item 12 5 10 2 30" becomes six tokens and args[0] picks the
	/// handler.
	/// </summary>
	public static void TryApplyCommand(string cmd)
	{
		if (NTSettings.IS_LOADING_GAME_SERVER)
		{
		}
		else
		{
			bool success = true;
			// Split with a null separator splits on any whitespace. Repeated spaces give empty
			// tokens, which shifts later positional arguments.
			string[] parts = cmd.Split((char[])null);
			// This first switch runs before the lock gate below. "test" returns straight away, so
			// it never writes the executed or failed log line.
			switch (parts[0])
			{
			case "weather":
				if (IS_CONSOLE_LOCKED)
				{
					TrySetWeather(parts);
				}
				break;
			case "test":
				success = TryTest(parts);
				return;
			}
			try
			{
				string[] args = cmd.Split((char[])null);
				if (args.Length < 1)
				{
					return;
				}
				// Language reload is checked before the lock, so it works in either lock state.
				if (args[0] == "rlf")
				{
					LanguageManager.ReloadAll();
					Log.Writeln(Log.INFO, "language files reloaded");
					return;
				}
				// While locked, the whole command must match the unlock text exactly, with no
				// extra tokens. Both the match and every other input return here, so no executed
				// or failed line is logged.
				if (IS_CONSOLE_LOCKED)
				{
					switch (cmd)
					{
					case "uc1234":
						IS_CONSOLE_LOCKED = false;
						Log.Writeln(Log.INFO, "console unlocked");
						break;
					}
					return;
				}
				// "lc" is compared against the whole command, so "lc x" is not treated as a lock
				// request and falls through to the args[0] switch.
				switch (cmd)
				{
				case "lc":
					IS_CONSOLE_LOCKED = true;
					Log.Writeln(Log.INFO, "console locked");
					return;
				default:
					switch (args[0])
					{
					case "debug":
						success = TryDebug(args);
						break;
					case "immo":
						// TryImmo, TryKill, TryAlive and TrySpawnAIEvent return nothing. A bad
						// argument only counts as failure when it throws into the catch below.
						TryImmo(args);
						break;
					case "info":
						success = TryInfo(args);
						break;
					case "kill":
						TryKill(args);
						break;
					case "alive":
						TryAlive(args);
						break;
					case "aievent":
						TrySpawnAIEvent(args);
						break;
					case "enable":
						success = TryEnable(args);
						break;
					case "animalcmd":
						success = CommandAnimalGroupToPos(args);
						break;
					case "goto":
						success = TryGoTo(args);
						break;
					case "item":
						success = TrySpawnItem(args);
						break;
					case "block":
						success = TrySetBlock(args);
						break;
					case "npc":
						success = TrySpawnNpc(args);
						break;
					case "animal":
						success = TrySpawnAnimal(args);
						break;
					case "ff":
						success = TrySetFF(args);
						break;
					case "weather":
						success = TrySetWeather(args);
						break;
					case "science":
						success = TryCmdScience(args);
						break;
					case "parent":
						success = TryParent(args);
						break;
					case "cam":
						success = TryCam(args);
						break;
					case "test":
						success = TryTest(args);
						break;
					case "2test":
						success = TryTest2(args);
						break;
					case "3test":
						success = TryTest3(args);
						break;
					case "power":
						success = TryPrintPowerSystems(args);
						break;
					case "sm":
						success = TryAddSM(args);
						break;
					case "se":
						success = TryAddSE(args);
						break;
					case "sr":
						success = TryAddSR(args);
						break;
					case "skill":
						success = TryAddSkill(args);
						break;
					case "clear":
						success = TryClear(args);
						break;
					case "reload":
						success = TryReload(args);
						break;
					case "why":
						MainManager.UIManager.UIIngameInfoMsgMenuPanelScript.AddTextMsg((args.Length > 1) ? args[1] : "Select a word mate!");
						break;
					default:
						// An unknown first word is turned into an exception, so it takes the same
						// failure path as a parse error.
						throw new Exception("No valid command");
					}
					break;
				}
			}
			catch (Exception ex)
			{
				// Any exception from a handler ends here. The command is logged as failed after
				// the stack trace has been written.
				success = false;
				Log.Writeln(ex.StackTrace);
				Log.Writeln(Log.ERROR, "StackTrace:\n" + ex.StackTrace);
			}
			if (!success)
			{
				Log.Writeln(Log.PLCMD, "Cannot execute playercommand!");
			}
			else
			{
				Log.Writeln(Log.PLCMD, "Playercommand executed.");
			}
		}
	}

	/// <summary>
	/// The sub-checks are separate ifs, not else-ifs. An unknown sub-word still returns true, and a
	/// missing cmds[1] throws and returns false.
	/// </summary>
	private static bool TryDebug(string[] cmds)
	{
		try
		{
			if (cmds[1] == "owner")
			{
				DebugSettings.IS_FAKE_OWNER_ID_BUILD = !DebugSettings.IS_FAKE_OWNER_ID_BUILD;
				Log.Writeln("Fake owner id: " + DebugSettings.IS_FAKE_OWNER_ID_BUILD);
			}
			if (cmds[1] == "cursorinfo")
			{
				DebugSettings.IS_SHOW_CURSORINFO = !DebugSettings.IS_SHOW_CURSORINFO;
				Log.Writeln("CursorInfo: " + DebugSettings.IS_SHOW_CURSORINFO);
			}
			if (cmds[1] == "techpointsdivide")
			{
				// The flag makes the division a one-time change. A second "debug techpointsdivide"
				// returns false and leaves the values as they are.
				if (DebugSettings.IS_SCIENCE_DIVIDER)
				{
					return false;
				}
				DebugSettings.IS_SCIENCE_DIVIDER = true;
				foreach (KeyValuePair<int, ItemSF> item in ItemDataBase.DataBaseSF)
				{
					foreach (ItemSF.ItemSciencePointInfo itemSciencePointInfo in item.Value.ItemSciencePointInfos)
					{
						// Integer division rounds down, so 10 becomes 2 and 3 becomes 0. The clamp
						// raises any negative result to 0.
						itemSciencePointInfo.MaxRequiredPoints = Mathf.Clamp(itemSciencePointInfo.MaxRequiredPoints / 4, 0, int.MaxValue);
					}
				}
				Log.Writeln("Tech points divided by 4");
			}
			return true;
		}
		catch
		{
			return false;
		}
	}

	private static bool TryEnable(string[] cmds)
	{
		try
		{
			if (cmds[1] == "debug")
			{
				// Only the exact word "true" enables the option; any other third token turns it
				// off. A missing third token throws and returns false.
				bool isDebug = ((cmds[2] == "true") ? true : false);
				MainManager.UIManager.RGS(isDebug);
			}
			if (cmds[1] == "soundcheck")
			{
				bool debugSoundPlacements = ((cmds[2] == "true") ? true : false);
				DebugSettings.IS_DEBUG_SOUND = debugSoundPlacements;
			}
			return true;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// The "upcomingevents" branch passes its result back; "tcv" returns true once it has logged or
	/// set the value.
	/// </summary>
	private static bool TryInfo(string[] cmds)
	{
		try
		{
			if (cmds[1] == "upcomingevents")
			{
				if (cmds[2] == "global")
				{
					return AIEventTriggerManager.PrintUpcomingEventsGlobal();
				}
				// Any word other than "global" must be a numeric ID, or int.Parse throws and the
				// method returns false.
				int id = int.Parse(cmds[2]);
				return AIEventTriggerManager.PrintUpcomingEvents(id);
			}
			if (cmds[1] == "tcv")
			{
				if (cmds[2] == "set")
				{
					// Expected form is "info tcv set <count> <aiPlayerID>". The value is logged
					// again after setting, using the same getter as the read-only form.
					int newCutCount = int.Parse(cmds[3]);
					int aiPlayerID = int.Parse(cmds[4]);
					AIEventTriggerManager.TryAddTreeCutValue(aiPlayerID, newCutCount, null);
					Log.Writeln("Tree Cut Value Set: " + AIEventTriggerManager.TryGetreeCutValue(aiPlayerID));
				}
				else
				{
					int aiPlayerID2 = int.Parse(cmds[2]);
					Log.Writeln("Tree Cut Value: " + AIEventTriggerManager.TryGetreeCutValue(aiPlayerID2));
				}
				return true;
			}
		}
		catch
		{
			return false;
		}
		// Reached when cmds[1] is neither "upcomingevents" nor "tcv".
		return false;
	}

	private static void TryImmo(string[] cmds)
	{
		// There is no try block here, so a missing or non-numeric ID throws into TryApplyCommand's
		// catch.
		int npcID = int.Parse(cmds[1]);
		StatusManager.ImmobilizeTest(NTIdentityManager.GetObjectAs<Npc>(npcID));
	}

	private static void TryKill(string[] cmds)
	{
		int npcID = int.Parse(cmds[1]);
		StatusManager.KillTest(NTIdentityManager.GetObjectAs<Npc>(npcID));
	}

	private static void TryAlive(string[] cmds)
	{
		int npcID = int.Parse(cmds[1]);
		StatusManager.AliveTest(NTIdentityManager.GetObjectAs<Npc>(npcID));
	}

	private static void TrySpawnAIEvent(string[] cmds)
	{
		// The "remove" form only acts on "enemyattack"; any other third word returns without doing
		// anything.
		if (cmds[1] == "remove")
		{
			if (cmds[2] == "enemyattack")
			{
				AIEventManager.TryStopAttackEvents();
			}
			return;
		}
		// Each numeric event type reads its own argument layout from cmds[2] onward. A type with
		// no matching branch does nothing and still counts as executed.
		int eventType = int.Parse(cmds[1]);
		if (eventType == 5)
		{
			int id = int.Parse(cmds[2]);
			AIEventManager.TrySpawnAIEventColonistRequestServer(id);
		}
		else if (eventType == 6)
		{
			int npcID = int.Parse(cmds[2]);
			// With exactly three tokens, a breakdown is started with -1 and 0f as defaults.
			// Otherwise cmds[3] and cmds[4] are read as well.
			if (cmds.Length == 3)
			{
				AIEventManager.TrySpawnAIEventColonistBreakDownServerFromCommand(NTIdentityManager.GetObjectAs<Npc>(npcID), -1, 0f);
			}
			else
			{
				int smID = int.Parse(cmds[3]);
				// Severity goes through int.Parse before widening to float, so "0.5" throws while
				// "2" becomes 2.0.
				float severity = int.Parse(cmds[4]);
				AIEventManager.TrySpawnAIEventColonistBreakDownServerFromCommand(NTIdentityManager.GetObjectAs<Npc>(npcID), smID, severity);
			}
		}
		else if (eventType == 27 || eventType == 41)
		{
			int targetID = int.Parse(cmds[2]);
			int animalCount = int.Parse(cmds[3]);
			int animalTypeID = int.Parse(cmds[4]);
			AIEventManager.TrySpawnAIEventEnemyAttackPrepareFromCommand(targetID, animalCount, animalTypeID, eventType);
		}
		else if (eventType == 40)
		{
			int id = int.Parse(cmds[2]);
			int animalCount = int.Parse(cmds[3]);
			int timeDelay = int.Parse(cmds[4]);
			AIEventManager.TrySpawnAIEventEnemyAttackDirectFromCommand(id, animalCount, timeDelay, eventType);
		}
		else if (eventType == 4)
		{
			int aiPlayerID = int.Parse(cmds[2]);
			// The AI player ID is used directly as a key into the controller collection. An ID
			// with no entry throws into the dispatcher's catch.
			AIEventTriggerManager.AIETAIPlayerControllers[aiPlayerID].AIETShortCircuitController.MakeShortCircuitAction();
		}
		else if (eventType == 29)
		{
			int animalCount2 = int.Parse(cmds[2]);
			AIEventManager.TryAddAIEventAnimalAttackPlantsFromCommand();
		}
		else if (eventType == 30)
		{
			int aiPlayerID2 = int.Parse(cmds[2]);
			AIEventManager.TrySpawnAIEventWandererServer(aiPlayerID2);
		}
		else if (eventType == 32)
		{
			int aiPlayerID3 = int.Parse(cmds[2]);
			AIEventManager.TrySpawnAIEventWandererDefaultServer(aiPlayerID3);
		}
		else if (eventType == 44)
		{
			int aiPlayerID4 = int.Parse(cmds[2]);
			AIEventManager.TrySpawnAIEventTradersDefaultServer(aiPlayerID4);
		}
		else if (eventType == 35)
		{
			int id = int.Parse(cmds[2]);
			int animalTypeID2 = int.Parse(cmds[3]);
			AIEventManager.TrySpawnAIEventAnimalNestFromCommand(id, animalTypeID2);
		}
		else if (eventType == 52)
		{
			int endID = int.Parse(cmds[2]);
			int id2 = int.Parse(cmds[3]);
			AIEventManager.TryAddAIEventAnimalDefendFromCommand(endID, id2);
		}
		else if (eventType == 56)
		{
			int endID2 = int.Parse(cmds[2]);
			int id3 = int.Parse(cmds[3]);
			AIEventManager.TryAddAIEventAnimalAttack(endID2, id3);
		}
	}

	/// <summary>
	/// Expected form is "animalcmd &lt;animalTypeID&gt; &lt;x&gt; &lt;y&gt; &lt;z&gt;". All four
	/// values are integers, and the position is passed as a grid Vector3Int.
	/// </summary>
	private static bool CommandAnimalGroupToPos(string[] cmds)
	{
		try
		{
			int animalTypeID = int.Parse(cmds[1]);
			int x = int.Parse(cmds[2]);
			int y = int.Parse(cmds[3]);
			int z = int.Parse(cmds[4]);
			AIAnimalManager.TryCommandAnimalGroupToPosition(animalTypeID, new Vector3Int(x, y, z));
			return true;
		}
		catch
		{
			return false;
		}
	}

	private static bool TryGoTo(string[] cmds)
	{
		try
		{
			// Coordinates go through int.Parse, so "goto 1.5 2 3" fails and returns false, while
			// "goto 10 2 30" jumps to (10, 2, 30).
			int x = int.Parse(cmds[1]);
			int y = int.Parse(cmds[2]);
			int z = int.Parse(cmds[3]);
			MainManager.MainPlayer.PlayerMoveController.JumpToPosition(new Vector3(x, y, z));
			return true;
		}
		catch
		{
			return false;
		}
	}

	private static bool TryReload(string[] cmds)
	{
		try
		{
			if (cmds[1] == "language")
			{
			}
			return true;
		}
		catch
		{
			return false;
		}
	}

	private static bool TryClear(string[] cmds)
	{
		try
		{
			// Only "clear t" has an effect. Any other sub-word returns true, and a missing one
			// returns false.
			if (cmds[1] == "t")
			{
				MainManager.TerrainManager.TerrainVegetationManager.ReInitCMD();
			}
			return true;
		}
		catch
		{
			return false;
		}
	}

	private static bool TryAddSkill(string[] cmds)
	{
		try
		{
			// Expected form is "skill add <npcID> <skillID> <value>". Any other second word
			// returns true without changing anything.
			if (cmds[1] == "add")
			{
				int npcID = int.Parse(cmds[2]);
				int skillID = int.Parse(cmds[3]);
				int value = int.Parse(cmds[4]);
				Npc npc = NTIdentityManager.GetObjectAs<Npc>(npcID);
				NpcAttributeManager.AddSkillValueCMD(npc, skillID, value);
			}
			return true;
		}
		catch
		{
			return false;
		}
	}

	private static bool TryAddSM(string[] cmds)
	{
		try
		{
			if (cmds[1] == "add")
			{
				int npcID = int.Parse(cmds[2]);
				int smID = int.Parse(cmds[3]);
				Npc npc = NTIdentityManager.GetObjectAs<Npc>(npcID);
				// The cast throws InvalidCastException if the ID resolves to a different kind of
				// item, which turns the command into a false result. The modifier is then sent
				// stamped with the current game time.
				ItemSMExpire itemSM = (ItemSMExpire)ItemDataBase.GetItemSMByID(smID);
				MoodManager.NTSendADDSMServer(npc.NpcStatusController, smID, NTTimeManager.NTTimeGame, SMBase.CAUSEOBJECTTYPE.NULL, -1, int.MinValue);
			}
			return true;
		}
		catch
		{
			return false;
		}
	}

	private static bool TryAddSE(string[] cmds)
	{
		try
		{
			if (cmds[1] == "add")
			{
				int npcID = int.Parse(cmds[2]);
				int seID = int.Parse(cmds[3]);
				Npc npc = NTIdentityManager.GetObjectAs<Npc>(npcID);
				// As in TryAddSM, the cast throws if the ID does not resolve to an ItemSEVirus,
				// and the method then returns false.
				ItemSEVirus itemSE = (ItemSEVirus)ItemDataBase.GetItemSEByID(seID);
			}
			return true;
		}
		catch
		{
			return false;
		}
	}

	private static bool TryAddSR(string[] cmds)
	{
		try
		{
			// Each two-token form pairs the first two living NPCs of owner 0. With fewer than two
			// NPCs it does nothing but still returns true.
			if (cmds.Length == 2 && cmds[1] == "love")
			{
				List<Npc> allAliveNpcsOfOwner = NpcManager.GetAllAliveNpcsOfOwner(0);
				if (allAliveNpcsOfOwner.Count >= 2)
				{
					AIRelationShipManager.NTSetReleationShipPartnerServer(allAliveNpcsOfOwner[0], allAliveNpcsOfOwner[1]);
				}
			}
			if (cmds.Length == 2 && cmds[1] == "marriage")
			{
				List<Npc> allAliveNpcsOfOwner2 = NpcManager.GetAllAliveNpcsOfOwner(0);
				if (allAliveNpcsOfOwner2.Count >= 2)
				{
					AIRelationShipManager.NTSetReleationShipMarriageServer(allAliveNpcsOfOwner2[0], allAliveNpcsOfOwner2[1]);
				}
			}
			if (cmds.Length == 2 && cmds[1] == "breakup")
			{
				List<Npc> allAliveNpcsOfOwner3 = NpcManager.GetAllAliveNpcsOfOwner(0);
				if (allAliveNpcsOfOwner3.Count >= 2)
				{
					AIRelationShipManager.NTSetReleationShipBreakUpServer(allAliveNpcsOfOwner3[0], allAliveNpcsOfOwner3[1]);
				}
			}
			if (cmds.Length == 2 && cmds[1] == "fight")
			{
				List<Npc> allAliveNpcsOfOwner4 = NpcManager.GetAllAliveNpcsOfOwner(0);
				if (allAliveNpcsOfOwner4.Count >= 2)
				{
					AIRelationShipManager.CreateRSFight(allAliveNpcsOfOwner4[0], allAliveNpcsOfOwner4[1]);
				}
			}
			// Takes index 0 of both owner lists. If either list is empty, the indexer throws and
			// the method returns false.
			if (cmds.Length == 3 && cmds[1] == "love" && cmds[2] == "neutral")
			{
				Npc ownNpc = NpcManager.GetAllAliveNpcsOfOwner(0)[0];
				Npc neutralNpc = NpcManager.GetAllAliveNpcsOfOwner(100)[0];
				AIRelationShipManager.NTSetReleationShipPartnerServer(ownNpc, neutralNpc);
			}
			return true;
		}
		catch
		{
			return false;
		}
	}

	private static bool TryPrintPowerSystems(string[] cmds)
	{
		// Returns false before touching the power manager when either the player or the building
		// manager is missing.
		if (MainManager.MainPlayer == null || MainManager.BuildingManager == null)
		{
			return false;
		}
		MainManager.BuildingManager.BuildPowerManager.PrintAllPowerSystems();
		return true;
	}

	private static bool TryTest(string[] cmds)
	{
		MainManager.WeatherManager.BackroundMusicManager.SwitchTrackByCommand();
		return true;
	}

	private static bool TryTest2(string[] cmds)
	{
		// Only one word can be shown, because the text was split on whitespace. A missing cmds[1]
		// throws into the dispatcher's catch, since there is no local try.
		testLogInfo.Msg = cmds[1];
		MainManager.UIManager.UIIngameInfoMsgMenuPanelScript.AddTextMsgStacked(testLogInfo);
		return true;
	}

	private static bool TryTest3(string[] cmds)
	{
		return true;
	}

	private static bool TryParent(string[] cmds)
	{
		try
		{
			// "parent focus" needs no more tokens; any other form needs three floats in
			// cmds[1..3].
			if (cmds[1] == "focus")
			{
				MainManager.MainPlayer.PlayerMoveController.FocusParent();
				return true;
			}
			// float.Parse uses the current culture, so the decimal separator it accepts depends on
			// the machine's locale.
			float x = float.Parse(cmds[1]);
			float y = float.Parse(cmds[2]);
			float z = float.Parse(cmds[3]);
			MainManager.MainPlayer.PlayerMoveController.SetParent(new Vector3(x, y, z));
			return true;
		}
		catch
		{
			return false;
		}
	}

	private static bool TryCam(string[] cmds)
	{
		try
		{
			if (cmds[1] == "save")
			{
				MainManager.MainPlayer.PlayerMoveController.SaveCam();
				return true;
			}
			if (cmds[1] == "load")
			{
				MainManager.MainPlayer.PlayerMoveController.LoadCam();
				return true;
			}
			// Any second word other than "save" or "load" is rejected.
			return false;
		}
		catch
		{
			return false;
		}
	}

	private static bool TrySetFF(string[] cmds)
	{
		try
		{
			float value = float.Parse(cmds[1]);
			// The value is rounded before the range check. "0.4" rounds to 0 and is rejected,
			// while "1.6" becomes 2 and is accepted.
			int speed = Mathf.RoundToInt(value);
			if (speed < 1 || speed > 200)
			{
				Log.Writeln(Log.PLCMD, "FF can only be settet in 200 >= x >= 1");
				return false;
			}
			Settings.SPEED_MODIFIER_FF = speed;
			Log.Writeln(Log.PLCMD, "FF settet to: " + speed);
			return true;
		}
		catch
		{
			return false;
		}
	}

	private static bool TrySetWeather(string[] cmds)
	{
		try
		{
			// "weather direct <id>" sets the weather now, and "weather <id>" goes through the plan
			// setter. Either form returns true only when the server call reports success.
			if (cmds[1] == "direct")
			{
				int weatherIDToInit = int.Parse(cmds[2]);
				if (MainManager.WeatherManager.NTSetWeatherServer(weatherIDToInit))
				{
					// The title is read from ItemsWeather with the same ID only after the set
					// succeeded.
					Log.Writeln(Log.PLCMD, "Weather settet to: ID: " + weatherIDToInit + " | " + WeatherManager.ItemsWeather[weatherIDToInit].Title);
					return true;
				}
			}
			else
			{
				int weatherID = int.Parse(cmds[1]);
				if (MainManager.WeatherManager.NTSetWeatherPlanServer(weatherID))
				{
					Log.Writeln(Log.PLCMD, "Weather settet to: ID: " + weatherID + " | " + WeatherManager.ItemsWeather[weatherID].Title);
					return true;
				}
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	private static bool TrySetBlock(string[] cmds)
	{
		try
		{
			// Expected form is "block c <x> <y> <z> <typeID>", with the type in the last token.
			if (cmds[1] == "c")
			{
				int blockTypeID = int.Parse(cmds[5]);
				int cX = int.Parse(cmds[2]);
				int cY = int.Parse(cmds[3]);
				int cZ = int.Parse(cmds[4]);
				// The cast to byte keeps only the low 8 bits, so 300 becomes 44. Out-of-range
				// coordinates throw from the array indexer and return false.
				MainManager.TerrainManager.TerrainBlocks[cX, cY, cZ].TerrainBlockTypeInfo = TerrainBlockManager.GetTerrainBlockTypeInfoByID((byte)blockTypeID);
				// After the block's type info changes, its chunk is told to recreate its terrain
				// blocks.
				MainManager.TerrainManager.TerrainBlocks[cX, cY, cZ].TerrainChunk3Y.ReCreateTerrainBlocksOnly();
				return true;
			}
			return false;
		}
		catch
		{
			return false;
		}
	}

	private static bool TrySpawnItem(string[] cmds)
	{
		if (MainManager.MainPlayer == null)
		{
			return false;
		}
		int itemID = 0;
		int amount = 0;
		try
		{
			int cX = 0;
			int cY = 0;
			int cZ = 0;
			bool spawnAll = false;
			// A single "a" selects the all-items branch. Amount and coordinates are still parsed
			// for it, so they must be present and numeric.
			if (cmds[1].Length == 1 && cmds[1][0] == 'a')
			{
				spawnAll = true;
			}
			else
			{
				itemID = int.Parse(cmds[1]);
			}
			amount = int.Parse(cmds[2]);
			cX = int.Parse(cmds[3]);
			cY = int.Parse(cmds[4]);
			cZ = int.Parse(cmds[5]);
			// A null block at the given index stops the command with false before any item lookup.
			TerrainBlock terrainBlockAtIndex = TF.GetTerrainBlockAtIndex(new Vector3Int(cX, cY, cZ));
			if (terrainBlockAtIndex == null)
			{
				return false;
			}
			if (!spawnAll)
			{
				ItemResource itemResource = ItemDataBase.GetItemByID<ItemResource>((short)itemID);
				if (itemResource == null)
				{
					return false;
				}
				// The optional seventh token sets the owner; it defaults to 0. The owner must
				// resolve to an AI player, or nothing is sent.
				int ownerID = 0;
				if (cmds.Length >= 7)
				{
					ownerID = int.Parse(cmds[6]);
				}
				if (AIPlayerManager.GetAIPlayer(ownerID) == null)
				{
					return false;
				}
				NetworkItemManager.SendItemUnitSpawn(ItemUnitResource.NewItemUnitResource(itemResource, amount, null, default(ItemUnitResource.StatusX)), terrainBlockAtIndex, ownerID);
			}
			else
			{
				// Walks the combined list of the listed item types and returns false at the first
				// null entry.
				List<Item> items = ItemDataBase.GetSpecificItemListSL(typeof(ItemResource), typeof(ItemWeaponMelee), typeof(ItemWeaponRange), typeof(ItemWeaponBlock), typeof(ItemConsumable));
				foreach (Item item in items)
				{
					if (item == null)
					{
						return false;
					}
				}
			}
			return true;
		}
		catch
		{
			return false;
		}
	}

	private static bool TrySpawnNpc(string[] cmds)
	{
		if (MainManager.MainPlayer == null)
		{
			return false;
		}
		try
		{
			// Sub-words are tested in order. Anything not matched falls to the final else, which
			// treats cmds[1] as a spawn letter with coordinates in cmds[2..4].
			if (cmds[1] == "t")
			{
				int index = int.Parse(cmds[2]);
				int cX = int.Parse(cmds[3]);
				int cY = int.Parse(cmds[4]);
				int cZ = int.Parse(cmds[5]);
				TerrainBlock terrainBlockAtIndex = TF.GetTerrainBlockAtIndex(new Vector3Int(cX, cY, cZ));
				if (terrainBlockAtIndex == null)
				{
					return false;
				}
				// The index is a position in the main player's NPC list, not an identity ID. An
				// index outside the list throws and returns false.
				Npc npc = NpcManager.NpcsMainPlayer[index];
				npc.NpcMoveController.SetInstantForcedAt(terrainBlockAtIndex);
				// The current job is replaced with null and tagged as ended by a player command.
				npc.NpcJobController.SetNewNpcJob(null, JobBase.JOB_FINISHREASON_PLAYERCOMMAND);
			}
			else if (cmds[1] == "r")
			{
				int npcID = int.Parse(cmds[2]);
				Npc npc = NTIdentityManager.GetObjectAs<Npc>(npcID);
				npc.Resurrect();
			}
			else if (cmds[1] == "jobsections")
			{
				int npcID2 = int.Parse(cmds[2]);
				Npc npc = NTIdentityManager.GetObjectAs<Npc>(npcID2);
				NpcJobManager.PrintJobPriorities(npc);
			}
			else if (cmds[1] == "jobschedule")
			{
				int npcID3 = int.Parse(cmds[2]);
				// bool.Parse accepts "true" or "false" in any letter case; anything else throws
				// and returns false.
				bool isDEBUG_JOBSECTIONS = bool.Parse(cmds[3]);
				Npc npc = NTIdentityManager.GetObjectAs<Npc>(npcID3);
				npc.IS_DEBUG_JOBSECTIONS = isDEBUG_JOBSECTIONS;
			}
			else if (cmds[1] == "heal")
			{
				int npcID4 = int.Parse(cmds[2]);
				Npc npc = NTIdentityManager.GetObjectAs<Npc>(npcID4);
			}
			else if (cmds[1] == "id")
			{
				foreach (Npc npc in NpcManager.Npcs)
				{
					// Lists every NPC's name with its identity ID and owner ID, to help build the
					// ID-based commands.
					Log.Writeln(Log.INFO, npc.CreatureControlInfo.GetFullName() + " [id: " + npc.NTIdentity.ID + "] [oid:" + npc.NTIdentity.OwnerID + "]");
				}
			}
			else
			{
				int cX = int.Parse(cmds[2]);
				int cY = int.Parse(cmds[3]);
				int cZ = int.Parse(cmds[4]);
				TerrainBlock terrainBlockAtIndex = TF.GetTerrainBlockAtIndex(new Vector3Int(cX, cY, cZ));
				if (terrainBlockAtIndex == null)
				{
					return false;
				}
				int count = 1;
				int ownerID = -1;
				// Exactly six tokens set the count, and seven also set the owner. The count is
				// clamped to 1..15, so "npc p 4 2 7 20" spawns 15 groups, while eight or more
				// tokens keep the count at 1.
				if (cmds.Length == 6)
				{
					count = Mathf.Clamp(int.Parse(cmds[5]), 1, 15);
				}
				if (cmds.Length == 7)
				{
					count = Mathf.Clamp(int.Parse(cmds[5]), 1, 15);
					ownerID = int.Parse(cmds[6]);
				}
				for (int i = 0; i < count; i++)
				{
					// "p" spawns with ownerID, which is -1 unless given. "n" and "h" use fixed
					// owners 100 and 101, and "h" returns after its first spawn whatever the
					// count. An unmatched letter loops without spawning and returns true.
					switch (cmds[1])
					{
					case "p":
						AINpcManager.NTSendSpawnNpcGroupAtTerrainBlock(terrainBlockAtIndex, terrainBlockAtIndex, ownerID, -2, AIControllerNpcGroup.TYPE.COLONIST_REQUEST, -1);
						break;
					case "n":
						AINpcManager.NTSendSpawnNpcGroupAtTerrainBlock(terrainBlockAtIndex, terrainBlockAtIndex, 100, -2, AIControllerNpcGroup.TYPE.COLONIST_REQUEST, -1);
						break;
					case "h":
						AINpcManager.NTSendSpawnNpcGroupAtTerrainBlock(terrainBlockAtIndex, terrainBlockAtIndex, 101, -2, AIControllerNpcGroup.TYPE.COLONIST_REQUEST, -1);
						return true;
					}
				}
			}
			return true;
		}
		catch
		{
			return false;
		}
	}

	private static bool TrySpawnAnimal(string[] cmds)
	{
		if (MainManager.MainPlayer == null)
		{
			return false;
		}
		try
		{
			// Coordinates sit in cmds[2..4], the same layout as the npc spawn form. A null terrain
			// block returns false.
			int cX = int.Parse(cmds[2]);
			int cY = int.Parse(cmds[3]);
			int cZ = int.Parse(cmds[4]);
			TerrainBlock terrainBlockAtIndex = TF.GetTerrainBlockAtIndex(new Vector3Int(cX, cY, cZ));
			if (terrainBlockAtIndex == null)
			{
				return false;
			}
			int count = 1;
			if (cmds.Length >= 6)
			{
				count = Mathf.Clamp(count, int.Parse(cmds[5]), 15);
			}
			return true;
		}
		catch
		{
			return false;
		}
	}

	private static bool TryCmdScience(string[] cmds)
	{
		if (MainManager.MainPlayer == null)
		{
			return false;
		}
		try
		{
			// Both checks are separate ifs. An unknown sub-word returns true, and a missing one
			// throws and returns false.
			if (cmds[1] == "all")
			{
				MainManager.ScienceManager.UnlockAllSciences();
			}
			if (cmds[1] == "this")
			{
				MainManager.ScienceManager.UnlockThisScience();
			}
			return true;
		}
		catch
		{
			return false;
		}
	}
}
