/*
 * Looks upgrades up by name in a serialized array; GetUpgradeByName returns null when nothing
 * matches, and the first match when names repeat.
 */
using System;
using UnityEngine;

namespace VallaTra.Data
{
    [System.Serializable]
    public class UpgradeData
    {
        [SerializeField] private Upgrade[] upgrades;

        public Upgrade GetUpgradeByName(string upgradeName)
        {
            return Array.Find(upgrades, upgrade => upgrade.name == upgradeName);
        }
    }

    [System.Serializable]
    public class Upgrade
    {
        public string name;
        public int CurrentUpgradeLevel;
    }
}
