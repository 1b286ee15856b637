// Stand-in for the engine's player: builds the scene (and blank prefabs) from the code, the way the
// engine would load them from the game's scene and prefab files, which are not part of the scripts.
//
// Generic, by reflection: for each serialized field (public, or private/protected with
// [SerializeField]) of each component made here,
//   - a component type of the game's assembly is made once (on its own GameObject) and shared by every
//     field of that type; its own serialized fields are filled the same way, recursively;
//   - an engine component (Button, Image, TextMeshProUGUI, Transform, ...) gets a GameObject of its own,
//     a child of the component's GameObject (a part of it, as in a scene's hierarchy: hidden with it,
//     and what the player's `show` line finds under it);
//   - a GameObject field gets a blank GameObject, marked as a blank prefab (GameObject.IsBlankPrefab):
//     what the scene puts there is mostly a prefab, and a blank prefab or a copy of it, asked for a
//     component it lacks, gets one (AddToBlankPrefab), filled as a prefab's component;
//   - a renderer gets a blank material, which a prefab's renderer would hold;
//   - an asset field (a Material, a Mesh: an engine object that is not a component) gets a blank asset;
//     a Texture2D, which has no blank form, gets one pixel;
//   - a list or an array stays empty (a null one becomes empty, as the engine's loading does);
//   - what the scene sets in the editor and the code cannot tell is listed here (s_OwnComponents,
//     s_ListLengths, s_Tags): a field with a component of its own and its values, a list's length,
//     an object's tag;
//   - a null field of a [Serializable] class of the game, or of a UnityEvent, gets a new instance, its
//     fields filled the same way (the engine's loading never leaves such a field null);
//   - any other value stays as it is (abstract component types too).
// In the scene every object is built inactive and activated at the end, in reverse creation order
// (what a component refers to wakes first), so Awake runs on filled fields, as after a scene load.
// A prefab is blank: its root holds the one component asked for (if any), whose engine component and
// GameObject fields get children of the root, and whose fields of the game's component types get the
// prefab's own parts (a prefab can refer to nothing outside itself), one a type. It stays an asset (no
// messages) until Object.Instantiate copies it.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace PlayerStandIn
{
    sealed class SceneBuilder
    {
        readonly Assembly m_Game;
        readonly GameObject m_PrefabRoot; // null when building the scene
        readonly Dictionary<Type, Component> m_Made = new Dictionary<Type, Component>();
        readonly List<GameObject> m_Objects = new List<GameObject>();

        public int ComponentCount { get; private set; }
        public int GameObjectCount => m_Objects.Count;

        SceneBuilder(Assembly game, GameObject prefabRoot)
        {
            m_Game = game;
            m_PrefabRoot = prefabRoot;
        }

        /// <summary>Builds the scene around one component of rootType, then wakes it up.</summary>
        public static SceneBuilder BuildScene(Assembly game, Type rootType, out Component root)
        {
            var b = new SceneBuilder(game, null);
            root = b.Make(rootType, rootType.Name);
            for (int i = b.m_Objects.Count - 1; i >= 0; i--) b.m_Objects[i].SetActive(true);
            return b;
        }

        /// <summary>A blank prefab named after the path, holding a component of the type if one is given.</summary>
        public static Object BuildPrefab(Assembly game, string path, Type componentType)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            var b = new SceneBuilder(game, PlayerLoopStandIn.NewPrefab(name));
            b.m_PrefabRoot.IsBlankPrefab = true;
            if (componentType == null) return b.m_PrefabRoot;
            return b.Make(componentType, name);
        }

        /// <summary>The component a blank prefab (or a copy of one) is asked for, added to it and filled.</summary>
        public static Component AddToBlankPrefab(Assembly game, GameObject go, Type type)
        {
            var b = new SceneBuilder(game, go) { m_Live = !go.IsAsset };
            Type own = s_PrefabComponents.TryGetValue(go.name.Replace("(Clone)", ""), out string kind) ? game.GetType(kind) : null;
            Component c = b.Make(own != null && type.IsAssignableFrom(own) ? own : type, go.name);
            if (c != null && c.GetType() == own && s_PrefabValues.TryGetValue(go.name.Replace("(Clone)", ""), out string[] values))
            {
                b.SetValues(c, values);
            }
            // a build component's prefab without a collider of its own (a cable's mesh) holds a box
            // over its block, which a click hits
            if (b.m_Live && c != null && c.GetType() == own && game.GetType("BuildComponent").IsAssignableFrom(own) && own.GetField("MeshCollider") == null)
            {
                go.AddComponent<BoxCollider>().center = new Vector3(0.5f, 0.5f, 0.5f);
            }
            if (b.m_Live) for (int i = b.m_Objects.Count - 1; i > 0; i--) b.m_Objects[i].SetActive(true);
            return c;
        }

        bool m_Live; // a blank prefab's copy in the scene (active or not): its new parts are live objects

        GameObject NewObject(string name)
        {
            if (m_PrefabRoot != null && m_Objects.Count == 0)
            {
                m_Objects.Add(m_PrefabRoot);
                return m_PrefabRoot;
            }
            GameObject go;
            if (m_PrefabRoot != null && !m_Live) go = PlayerLoopStandIn.NewPrefab(name, m_PrefabRoot.transform);
            else
            {
                go = new GameObject(name);
                go.SetActive(false);
                if (m_PrefabRoot != null) go.transform.SetParent(m_PrefabRoot.transform, false);
            }
            m_Objects.Add(go);
            return go;
        }

        // What the game's scene sets in the editor and the code cannot tell: fields whose component
        // is an object of its own (not the one shared by its type), with the values set on it, and
        // the length of lists of serializable entries.
        static readonly Dictionary<string, string[]> s_OwnComponents = new Dictionary<string, string[]>
        {
            ["UINewGamePanelScript.UINewGameReadyPanelScript"] = new[] { "ReadyType", "READY_CREATE" },
            ["UISaveLoadPanelScript.UISaveLoadReadyPanelScript"] = new[] { "ReadyType", "READY_LOAD" },
            ["UITextContainer.uiTextTitle"] = new string[0],
            ["UICreatureCSActionsPanelScript.uiItemTransportTypePanelScript"] = new string[0],
        };
        // Game components that each field holds one of its own (a panel's own slide-in and -out).
        static readonly string[] s_OwnTypes = { "UIShiftHider" };
        static readonly Dictionary<string, int> s_ListLengths = new Dictionary<string, int>
        {
            ["UINewGameWorldTerrainMapPanelScript.startSpawnInfos"] = 4,
            ["UINpcActionJobSelectPanelScript.buttonsJobs"] = 8,
            ["UINpcActionJobSelectPanelScript.textsJobs"] = 8,
            ["UITopStatisticsWorldTextSlotPanelScript.Texts"] = 3,
            ["UISaveLoadPanelScript.textsPlayerSelect"] = 4,
            ["UISaveLoadPanelScript.uiDropDownMenusPlayerSelect"] = 4,
            ["UITopNpcSectionJobsPanelScript.textsPriority"] = 11,
            ["UIBuildComponentCraftJobSetPanelScript.uiItemSlotPanelScripts"] = 4,
            ["BCI.BCItemSlots"] = 3,
            ["BuildComponentBed.BedSlots"] = 1,
            ["TableSlotController.TableNpcSlots"] = 1,
            ["BuildComponentPowerSolarGenerator.bcmEffectsSolarPanels"] = 1,
            ["SPNpcsInfoAllInfo.SPNpcsInfos"] = 1,
            ["UIMPControlPanelScript.UIMPPlayerSlots"] = 4,
            ["AnimalLookController.colliders"] = 1,
            ["NpcLookController.colliders"] = 1,
        };
        // and the kind of engine component a field's part holds (a creature's body: a box standing
        // on its feet), and the parts a prefab holds on its root (a creature's status controller,
        // which a hit on its body finds in the body's parents; a table's seats, which find the table
        // beside them; a test target's status controller, which a shot at its block finds)
        static readonly Dictionary<string, Type> s_PartKinds = new Dictionary<string, Type>
        {
            ["AnimalLookController.colliders[]"] = typeof(BoxCollider),
            ["NpcLookController.colliders[]"] = typeof(BoxCollider),
        };
        static readonly string[] s_RootParts = { "Animal.AnimalStatusController", "Npc.NpcStatusController", "BuildComponentTable.TableSlotController", "BuildComponentTestTarget.BuildComponentStatusController" };
        // and where a part sits in its prefab (a creature's hands, which hold its weapon, at the
        // height it aims from; a table's seat, on the ground block in front of it)
        static readonly Dictionary<string, Vector3> s_PartPositions = new Dictionary<string, Vector3>
        {
            ["ItemHolder.Transform"] = new Vector3(0f, 0.5f, 0f),
            ["TableNpcSlot.TransformSeat"] = new Vector3(0.5f, -0.5f, -0.5f),
        };
        // and the parts that lie outside the component in the scene (the parents a panel is moved under)
        static readonly string[] s_OuterParts = { "UITopSettingsPanelScript.parentIngame", "UITopSettingsPanelScript.parentMainMenu" };
        // and the serializable objects the code makes itself that a prefab fills (a craft table's
        // or a reactor's item slots, a bed's renderers, a grave's or a disposal's slot, an artillery gun's shells, a picture's renderer, the sun's light)
        static readonly string[] s_PrefabFilled = { "BuildComponentCraft.BCI", "BuildComponentBed.BuildBedTypeController", "BuildComponentReactorComponent.BCI", "BuildComponentGrave.BCI", "BuildComponentDisposal.BCI", "BuildComponentArtillery.BCI", "BuildComponentResourceBurner.BCI", "BuildComponentOnWall.PictureController", "WeatherManager.SunManager", "BuildComponentSpaceProgram.SPNpcsInfoAll" };
        // and the entries a prefab's list holds (a blueprint's footprint: its own block over the
        // ground, built from the ground on any of its four sides, facing it, and used from the
        // ground in front of it)
        static readonly Dictionary<string, object[]> s_ListValues = new Dictionary<string, object[]>
        {
            ["TerrainBlockBuildInfo.TerrainBlocksBlocked"] = new object[] { new Vector3Int(0, 0, 0) },
            ["TerrainBlockBuildInfo.TerrainBlocksNpcBuild"] = new object[] { new Vector3Int(0, -1, -1), new Vector3Int(0, -1, 1), new Vector3Int(-1, -1, 0), new Vector3Int(1, -1, 0) },
            ["TerrainBlockBuildInfo.TerrainDirectionNpcBuild"] = new object[] { new Vector3Int(0, 0, 1), new Vector3Int(0, 0, -1), new Vector3Int(1, 0, 0), new Vector3Int(-1, 0, 0) },
            ["TerrainBlockBuildInfo.TerrainBlocksNpcJob"] = new object[] { new Vector3Int(0, -1, -1) },
            ["TerrainBlockBuildInfo.TerrainDirectionNpcJob"] = new object[] { new Vector3(0, 0, 1) },
        };
        // and the kind of component a prefab file holds, by the prefab's name (a build component's)
        static readonly Dictionary<string, string> s_PrefabComponents = new Dictionary<string, string>
        {
            ["build_craft_workbench"] = "BuildComponentCraft",
            ["build_craft_stove"] = "BuildComponentCraft",
            ["build_craft_butchertable"] = "BuildComponentCraft",
            ["build_bed"] = "BuildComponentBed",
            ["build_grave"] = "BuildComponentGrave",
            ["build_table_dining"] = "BuildComponentTable",
            ["build_entertainment_cardtable"] = "BuildComponentEntertainment",
            ["build_noticeboard_medical"] = "BuildComponentNoticeBoard",
            ["build_disposal"] = "BuildComponentDisposal",
            ["build_testtarget"] = "BuildComponentTestTarget",
            ["build_colonystone"] = "BuildComponentColonyStone",
            ["build_wall"] = "BuildComponentWall",
            ["build_wall_pre"] = "BuildComponentPreWall",
            ["build_picture"] = "BuildComponentOnWall",
            ["build_picture_pre"] = "BuildComponentPreOnWall",
            ["build_fence"] = "BuildComponentFence",
            ["build_fence_door"] = "BuildComponentFenceDoor",
            ["build_interaction_markettable"] = "BuildComponentInteraction",
            ["build_power_generator"] = "BuildComponentPowerGenerator",
            ["build_power_solar_generator"] = "BuildComponentPowerSolarGenerator",
            ["build_power_wind_turbine"] = "BuildComponentPowerWindTurbine",
            ["build_power_mpconnector"] = "BuildComponentPowerCableMPConnector",
            ["build_power_battery"] = "BuildComponentPowerStorage",
            ["build_power_switch"] = "BuildComponentPowerSwitch",
            ["build_power_cable"] = "BuildComponentPowerCable",
            ["build_power_cable_pre"] = "BuildComponentPrePowerCable",
            ["build_power_switch_timer"] = "BuildComponentPowerSwitch",
            ["build_power_lamp"] = "BuildComponentConsumer",
            ["build_science_table"] = "BuildComponentScience",
            ["build_radio"] = "BuildComponentRadioComponent",
            ["item_bow_equipment"] = "WeaponControllerBow",
            ["projectile_arrow"] = "PoolObjectProjectile",
            ["build_turret"] = "BuildComponentTurret",
            ["projectile_bullet"] = "PoolObjectProjectile",
            ["build_artillery"] = "BuildComponentArtillery",
            ["projectile_artillery_shell"] = "PoolObjectProjectileCurve",
            ["explosion_artillery_shell"] = "POExplosion",
            ["build_reactor"] = "BuildComponentReactorComponent",
            ["build_reactor_cooling"] = "BuildComponentReactorComponent",
            ["build_reactor_console"] = "BuildComponentReactorComponent",
            ["build_machine_burner"] = "BuildComponentResourceBurner",
            ["build_spaceprogram"] = "BuildComponentSpaceProgram",
        };
        // and the values set on it
        static readonly Dictionary<string, string[]> s_PrefabValues = new Dictionary<string, string[]>
        {
            ["build_power_switch_timer"] = new[] { "Type", "TIMER" },
            ["build_craft_stove"] = new[] { "ComponentType", "KITCHEN" },
            ["build_noticeboard_medical"] = new[] { "DefineType", "MEDICAL" },
            ["build_craft_butchertable"] = new[] { "ComponentType", "BUTCHER" },
            // a shot's flight speed (units a second): past its longest range (a bow's 15 and 10 more)
            // in under 5 s, the time it lives, and faster than a creature walks away from it
            ["projectile_arrow"] = new[] { "speed", "20" },
            ["projectile_bullet"] = new[] { "speed", "20" },
        };
        // The world's objects are made at run time: a scene holds none of them, so fields of these
        // types stay empty.
        static readonly string[] s_RunTimeTypes = { "Creature", "ItemContainer", "BuildComponentBase" };
        // and fields that hold what a creature meets at run time (its combat target)
        static readonly string[] s_RunTimeFields = { "CreatureCombatController.StatusControllerTarget", "BCCombatController.StatusControllerTarget" };
        // and the tags it gives the objects of fields
        static readonly Dictionary<string, string> s_Tags = new Dictionary<string, string>
        {
            ["MainCamera.cameraMain"] = "MainCamera",
        };

        Component MakeOwn(Type type, string name, string[] values)
        {
            Component shared = m_Made.TryGetValue(type, out Component made) ? made : null;
            m_Made.Remove(type);
            Component c = Make(type, name);
            if (shared != null) m_Made[type] = shared;
            else m_Made.Remove(type);
            SetValues(c, values);
            return c;
        }

        void SetValues(Component c, string[] values)
        {
            for (int i = 0; c != null && i + 1 < values.Length; i += 2)
            {
                FieldInfo f = c.GetType().GetField(values[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                f.SetValue(c, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, values[i + 1]) : Convert.ChangeType(values[i + 1], f.FieldType));
            }
        }

        Component Make(Type type, string name)
        {
            if (m_Made.TryGetValue(type, out Component made)) return made;
            Component c = null;
            try
            {
                c = NewObject(name).AddComponent(type);
            }
            catch (Exception e)
            {
                Console.WriteLine("[player] could not make " + type.Name + ": " + (e.InnerException ?? e).Message);
            }
            m_Made[type] = c;
            if (c == null) return null;
            ComponentCount++;
            Fill(c);
            return c;
        }

        void Fill(object c, int depth = 0)
        {
            GameObject owner = m_Owner;
            if (c is Component component) m_Owner = component.gameObject;
            for (Type t = c.GetType(); t != null && t.Assembly == m_Game; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    object value = ValueFor(f.FieldType, c.GetType().Name + "." + f.Name, f.GetValue(c), depth);
                    if (value != null) f.SetValue(c, value);
                }
            }
            m_Owner = owner;
        }

        GameObject m_Owner; // the GameObject of the component being filled

        /// <summary>A GameObject for an engine component of a field: in the scene, a child of the component's own.</summary>
        GameObject NewPart(string name)
        {
            GameObject go = NewObject(name);
            if (m_PrefabRoot == null && m_Owner != null) go.transform.SetParent(m_Owner.transform, false);
            return go;
        }

        /// <summary>The value for a field, or null to leave it as it is.</summary>
        object ValueFor(Type type, string name, object current, int depth)
        {
            if (current != null && Array.IndexOf(s_PrefabFilled, name) >= 0) Fill(current, depth + 1);
            if (current == null && (type.Assembly == m_Game || typeof(UnityEventBase).IsAssignableFrom(type)) && type.IsClass && !type.IsAbstract && depth < 8
                && !typeof(Object).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false)
                && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object plain = Activator.CreateInstance(type);
                Fill(plain, depth + 1);
                return plain;
            }
            if (type.IsArray) return current == null && type.GetArrayRank() == 1 ? Array.CreateInstance(type.GetElementType(), 0) : null;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (System.Collections.IList)(current ?? Activator.CreateInstance(type));
                s_ListLengths.TryGetValue(name, out int length);
                while (list.Count < length) list.Add(ValueFor(type.GetGenericArguments()[0], name + "[]", null, depth));
                if (list.Count == 0 && s_ListValues.TryGetValue(name, out object[] entries)) foreach (object v in entries) list.Add(v);
                return list;
            }
            if (current is Object o && o) return null;
            if (type == typeof(GameObject))
            {
                GameObject blank = NewObject(name);
                blank.IsBlankPrefab = true;
                return blank;
            }
            if (type == typeof(Material)) return new Material((Material)null);
            if (type == typeof(Texture2D)) return new Texture2D(1, 1);
            if (!typeof(Component).IsAssignableFrom(type))
                return typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null
                    ? Activator.CreateInstance(type) : null;
            if (type.Assembly == m_Game && s_OwnComponents.TryGetValue(name, out string[] values)) return MakeOwn(type, name, values);
            if (type.Assembly == m_Game && Array.IndexOf(s_OwnTypes, type.Name) >= 0) return MakeOwn(type, name, new string[0]);
            if (Array.Exists(s_RunTimeTypes, t => m_Game.GetType(t)?.IsAssignableFrom(type) == true) || Array.IndexOf(s_RunTimeFields, name) >= 0) return null;
            if (m_PrefabRoot != null && Array.IndexOf(s_RootParts, name) >= 0 && !m_Made.ContainsKey(type))
            {
                Component part = m_Made[type] = m_Owner.AddComponent(type);
                ComponentCount++;
                Fill(part);
                return part;
            }
            if (type.Assembly == m_Game)
                return type.IsAbstract || type.ContainsGenericParameters ? null : Make(type, type.Name);
            if (type.IsAssignableFrom(typeof(Transform)))
            {
                Transform part = (Array.IndexOf(s_OuterParts, name) >= 0 ? NewObject(name) : NewPart(name)).transform;
                if (s_PartPositions.TryGetValue(name, out Vector3 at)) part.localPosition = at;
                return part;
            }
            if (type.IsAbstract) return null;
            Component c = NewPart(name).AddComponent(s_PartKinds.TryGetValue(name, out Type kind) ? kind : type);
            if (c is BoxCollider body) body.center = new Vector3(0f, 0.5f, 0f);
            if (c != null) ComponentCount++;
            if (c != null && s_Tags.TryGetValue(name, out string tag)) c.gameObject.tag = tag;
            if (c is Renderer r) r.sharedMaterial = new Material((Material)null); // the art's material: a blank one
            return c;
        }
    }
}
