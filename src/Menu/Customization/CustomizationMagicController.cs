/*
 * Magic shop on top of the dress controller: entries come from the shared magic list, and the
 * saved current index changes only when a bought entry is shown. Buying spends the price, marks
 * the entry, redraws it and saves.
 */
using UnityEngine;

namespace VallaTra.Menu.Customization
{
    /// <summary>
    /// Magic: the entry's material is shown on the magic renderer, which is hidden for an entry
    /// without one.
    /// </summary>
    public class CustomizationMagicController : CustomizationDressController
    {
        [SerializeField] private SkinnedMeshRenderer magicRenderer;

        protected override bool IsBought(int dressNum)
        {
            return data.magic[dressNum].bought;
        }

        protected override void InstantiateDress(int dressNum)
        {
            // Hidden first, so an entry whose material is null leaves the renderer off.
            magicRenderer.gameObject.SetActive(false);

            if (data.magic[dressNum].material != null)
            {
                magicRenderer.gameObject.SetActive(true);
                Destroy(magicRenderer.material);
                // The renderer gets a copy, which keeps the list's material apart from the one
                // shown.
                magicRenderer.material = new Material(data.magic[dressNum].material);
            }
        }

        protected override void SetInitialDress()
        {
            currentIndexDress = ChangeDress(data.magicCurrentIndex);
        }

        protected override void BuyDress()
        {
            // Money is checked again here, so a purchase without enough money does nothing.
            if (CheckIfPlayerHasMoneyForBuying())
            {
                // Setting Money raises MoneyChanged, which redraws this shop once while the entry
                // is still unbought; the ChangeDress after bought is set redraws it as owned.
                moneyData.Money -= GetDressPrice();
                data.magic[currentIndexDress].bought = true;
                buyDressButton.gameObject.SetActive(false);
                ChangeDress(currentIndexDress);
                saveData.Save();
                Bought?.Invoke();
            }
        }

        protected override int GetDressPrice()
        {
            return data.magic[currentIndexDress].price;
        }

        protected override void SetDressAsCurrent(int dressNumber, bool dressBought)
        {
            if (dressBought) data.magicCurrentIndex = dressNumber;
        }

        protected override int GetDressArrayLength()
        {
            return data.magic.Length;
        }
    }
}
