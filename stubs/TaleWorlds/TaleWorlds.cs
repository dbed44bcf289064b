// A plain stand-in for the game that loads the module: the API it calls and the game's part around it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using TaleWorlds.CampaignSystem.GameMenus;

namespace TaleWorlds.MountAndBlade
{
    public abstract class MBSubModuleBase
    {
        protected internal virtual void OnSubModuleLoad()
        {
        }

        public static void LoadModule(string folder)
        {
            foreach (XElement subModule in XDocument.Load(Path.Combine(folder, "SubModule.xml")).Descendants("SubModule"))
            {
                Type type = Assembly.LoadFrom(Path.Combine(folder, subModule.Element("DLLName").Attribute("value").Value)).GetType(subModule.Element("SubModuleClassType").Attribute("value").Value);
                ((MBSubModuleBase)Activator.CreateInstance(type)).OnSubModuleLoad();
            }
        }
    }
}

namespace TaleWorlds.CampaignSystem.GameMenus
{
    public class MenuCallbackArgs
    {
    }

    public class GameMenu
    {
    }

    public class GameMenuOption
    {
        public delegate bool OnConditionDelegate(MenuCallbackArgs args);
        public delegate void OnConsequenceDelegate(MenuCallbackArgs args);

        public string MenuId, OptionId, Text;
        public OnConditionDelegate OnCondition;
        public OnConsequenceDelegate OnConsequence;
    }
}

namespace TaleWorlds.CampaignSystem
{
    public class CampaignGameStarter
    {
        public List<GameMenuOption> MenuOptions = new List<GameMenuOption>();
        public void AddGameMenuOption(string menuId, string optionId, string optionText, GameMenuOption.OnConditionDelegate condition, GameMenuOption.OnConsequenceDelegate consequence, bool isLeave, int index, bool isRepeatable)
        {
            MenuOptions.Add(new GameMenuOption { MenuId = menuId, OptionId = optionId, Text = optionText, OnCondition = condition, OnConsequence = consequence });
        }
    }

    public struct Vec2
    {
    }

    public class MobileParty
    {
        public static MobileParty MainParty = new MobileParty();
        public Vec2 Position2D;
    }

    public struct SingleplayerBattleSceneData
    {
        public string SceneID;
    }

    public class PlayerEncounter
    {
        public static Dictionary<string, int> BattleSceneScores = new Dictionary<string, int>();
        /// <summary>
        /// The stub ignores position and isTown and offers every entry of BattleSceneScores with
        /// its given score, so the scores passed in alone decide the pick.
        /// </summary>
        private static Dictionary<SingleplayerBattleSceneData, int> GetBattleSceneScoresForMapPosition(Vec2 position, int isTown)
        {
            return BattleSceneScores.ToDictionary(p => new SingleplayerBattleSceneData { SceneID = p.Key }, p => p.Value);
        }

        public static string GetBattleSceneForMapPosition(Vec2 position)
        {
            // The game chooses a battle scene from the terrain around the position, while this
            // stub returns the scene with the highest score.
            return GetBattleSceneScoresForMapPosition(position, 0).MaxBy(p => p.Value).Key.SceneID;
        }
    }
}

namespace TaleWorlds.CampaignSystem.SandBox.CampaignBehaviors
{
    public class EncounterGameMenuBehavior
    {
        public void OnSessionLaunched(CampaignGameStarter starter)
        {
            AddGameMenus(starter);
        }

        /// <summary>
        /// The body is empty here, whereas the game's own behavior registers its encounter menus
        /// and options on the starter.
        /// </summary>
        private void AddGameMenus(CampaignGameStarter gameSystemInitializer)
        {
        }
    }
}

namespace TaleWorlds.Core
{
    public enum ImageIdentifierType
    {
        Null
    }

    public class ImageIdentifier
    {
        public ImageIdentifier(ImageIdentifierType type)
        {
        }
    }

    public class InquiryElement
    {
        public object Identifier;
        public string Title;

        public InquiryElement(object identifier, string title, ImageIdentifier image)
        {
            Identifier = identifier;
            Title = title;
        }
    }

    public class MultiSelectionInquiryData
    {
        public string Title;
        public List<InquiryElement> Elements;
        public Action<List<InquiryElement>> Ok, Cancel;

        public MultiSelectionInquiryData(string title, string description, List<InquiryElement> elements, bool isExitShown, int maxCount, string okText, string cancelText, Action<List<InquiryElement>> ok, Action<List<InquiryElement>> cancel, string sound)
        {
            Title = title;
            Elements = elements;
            Ok = ok;
            Cancel = cancel;
        }
    }

    public static class InformationManager
    {
        public static MultiSelectionInquiryData ShownInquiry;

        /// <summary>
        /// The stub only stores the data for reading through ShownInquiry, while the game shows the
        /// inquiry on screen and calls Ok or Cancel from the player's choice.
        /// </summary>
        public static void ShowMultiSelectionInquiry(MultiSelectionInquiryData data, bool pause)
        {
            ShownInquiry = data;
        }

        public static void HideInquiry()
        {
            ShownInquiry = null;
        }
    }
}

namespace TaleWorlds.Localization
{
    public class TextObject
    {
    }
}
