using UnityEngine;

namespace VallaTra.Menu.Customization
{
    /// <summary>
    /// One shop entry: a skin texture or a spot / magic material, its price and whether it is owned.
    /// </summary>
    [System.Serializable]
    public class CustomizationItem
    {
        public bool bought;
        public int price;
        public Texture playerSkin;
        public Material material;
    }
}
