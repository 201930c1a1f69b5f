/*
 * Holds the player's name and gender in one CharacterSkills object; GetPlayerStats returns that
 * same object, so callers change the stored values directly.
 */
using UnityEngine;

namespace VallaTra.Skills
{
    [System.Serializable]
    public class SkillData
    {
        public enum Gender
        {
            Male,
            Female
        }

        [System.Serializable]
        public class CharacterSkills
        {
            public string Name = string.Empty;
            public Gender gender;
        }

        [SerializeField] private CharacterSkills playerStats = new CharacterSkills();

        public CharacterSkills GetPlayerStats()
        {
            return playerStats;
        }
    }
}
