/*
 * Holds the player's money and raises MoneyChanged on every set, even when the value is unchanged.
 */
using System;
using UnityEngine;

namespace VallaTra.Data
{
    [System.Serializable]
    public class MoneyData
    {
        [SerializeField] private int money;

        public event Action MoneyChanged;

        public int Money
        {
            get { return money; }
            set
            {
                money = value;
                MoneyChanged?.Invoke();
            }
        }
    }
}
