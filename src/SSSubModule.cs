/*
 * Adds a "Select Scene" option to the encounter menu so the player can pick the map for the next
 * battle. On load, Harmony postfixes hook two methods: the encounter behaviour's menu setup, which
 * then registers the option, and the player encounter's scene lookup. Choosing the option lists
 * nearby battle scenes by score, highest first, and stores the pick in a shared static field. The
 * scene lookup postfix then uses that pick once in place of its own result and clears it.
 */
using HarmonyLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.GameMenus;
using TaleWorlds.CampaignSystem.SandBox.CampaignBehaviors;
using TaleWorlds.Core;
using TaleWorlds.Localization;
using TaleWorlds.MountAndBlade;
using static TaleWorlds.CampaignSystem.GameMenus.GameMenu;
using static TaleWorlds.CampaignSystem.GameMenus.GameMenuOption;

namespace SceneSelection
{
    internal class SSSubModule : MBSubModuleBase
    {
        /// <summary>
        /// Set by the inquiry callbacks and read by the scene postfix; null leaves the game's own
        /// scene choice in place.
        /// </summary>
        public static string selectedScene = null;

        public static void AddGameMenus(CampaignGameStarter gameSystemInitializer)
        {
            gameSystemInitializer.AddGameMenuOption("encounter", "select_scene", "Select Scene", game_menu_select_scene_on_condition, game_menu_scene_select_consequence, false, 0, false);
        }

        public static void game_menu_scene_select_consequence(MenuCallbackArgs args)
        {
            List<InquiryElement> inquiryElements = new List<InquiryElement>();
            // Reaches the non-public static scoring method by reflection; if the method cannot be
            // found, method is null and the Invoke below throws.
            MethodInfo method = typeof(PlayerEncounter).GetMethod("GetBattleSceneScoresForMapPosition", BindingFlags.NonPublic | BindingFlags.Static);
            int isTown = 0;

            // Passes the main party's map position and isTown as 0, and casts the result to a map
            // of scene data to score.
            var battleSceneScoreDict = (Dictionary<SingleplayerBattleSceneData, int>)method.Invoke(null, new object[] { MobileParty.MainParty.Position2D, isTown });
            // Convert the dictionary to a list of key-value pairs
            var battlesceneList = battleSceneScoreDict.ToList();

            // Sort the list by value
            battlesceneList.Sort((pair1, pair2) => pair1.Value.CompareTo(pair2.Value));

            // The sort above is ascending, so reversing puts the highest score first; for example,
            // scores 3, 9, 5 become 9, 5, 3.
            battlesceneList.Reverse();

            // Now you can iterate over the sorted list
            foreach (var pair in battlesceneList)
            {
                // Each label is the scene ID followed by its score, and the scene data is kept as
                // the identifier that is read back on confirm.
                inquiryElements.Add(new InquiryElement(pair.Key, pair.Key.SceneID + " " + pair.Value.ToString(), new ImageIdentifier(ImageIdentifierType.Null)));
            }
            // At most one scene can be chosen.
            MultiSelectionInquiryData data = new MultiSelectionInquiryData("Select scene", "Please select a scene", inquiryElements, true, 1, "Ok", "Cancel", (List<InquiryElement> scene) =>
            {
                // An empty confirmed selection clears the choice instead of indexing into the
                // list.
                selectedScene = scene.Count > 0 ? ((SingleplayerBattleSceneData)scene[0].Identifier).SceneID : null;
                InformationManager.HideInquiry();
            }, (List<InquiryElement> scene) => 
            { 
                // Cancelling also discards any earlier pick.
                selectedScene = null; 
                InformationManager.HideInquiry(); 
            }, "");
            InformationManager.ShowMultiSelectionInquiry(data, false);
        }

        public static bool game_menu_select_scene_on_condition(MenuCallbackArgs args)
        {
            return true;
        }

        /// <summary>
        /// Runs as a Harmony postfix, so the ref __result can overwrite the scene ID that the
        /// original method returned.
        /// </summary>
        public static void GetBattleSceneForMapPosition(ref string __result)
        {
            if (selectedScene != null)
            {
                // Set the battle scene to the selected scene and reset the selection for future battles.
                __result = selectedScene;
                // Clearing the field makes the choice apply to one battle only.
                selectedScene = null;
            }
        }

        protected override void OnSubModuleLoad()
        {
            Harmony harmony = new Harmony("SceneSelection");
            MethodInfo addGameMenusOriginal = typeof(EncounterGameMenuBehavior).GetMethod("AddGameMenus", BindingFlags.NonPublic | BindingFlags.Instance);
            MethodInfo addGameMenusNew = typeof(SSSubModule).GetMethod("AddGameMenus");
            MethodInfo getBattleSceneForMapPositionOriginal = typeof(PlayerEncounter).GetMethod("GetBattleSceneForMapPosition");
            MethodInfo getBattleSceneForMapPositionNew = typeof(SSSubModule).GetMethod("GetBattleSceneForMapPosition");
            // Both patches are postfixes, so each original method runs before the added code.
            harmony.Patch(addGameMenusOriginal, null, new HarmonyMethod(addGameMenusNew));
            harmony.Patch(getBattleSceneForMapPositionOriginal, null, new HarmonyMethod(getBattleSceneForMapPositionNew));
        }
    }
}
