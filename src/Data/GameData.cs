using VallaTra.Menu.Customization;
using VallaTra.Skills;
using VallaTra.Utils;

namespace VallaTra.Data
{
    /// <summary>
    /// The game's shared data; the save is loaded in Awake, so every Start sees loaded data.
    /// </summary>
    public class GameData : Singleton<GameData>
    {
        public CustomizationData customiztionData;
        public SkillData skillData;
        public SaveData saveData;
        public MoneyData moneyData;
        public UpgradeData upgradeData;

        protected override void Awake()
        {
            base.Awake();
            saveData.Load();
        }
    }
}
