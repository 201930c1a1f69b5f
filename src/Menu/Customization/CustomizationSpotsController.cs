/*
 * Specializes the dress controller for the spots list. It supplies that list's bought flags,
 * prices, length and stored spotCurrentIndex. It shows a spots item by activating spotsTransform
 * and giving magicRenderer a new material made from the item's material.
 */
using UnityEngine;

namespace VallaTra.Menu.Customization
{
    public class CustomizationSpotsController : CustomizationDressController
    {
        [SerializeField] private Transform spotsTransform;
        [SerializeField] private SkinnedMeshRenderer magicRenderer;

        protected override void Start()
        {
            // Hidden before base Start, so it stays off unless InstantiateDress finds a material
            // for the chosen item.
            spotsTransform.gameObject.SetActive(false);
            base.Start();
        }

        protected override bool IsBought(int dressNum)
        {
            return data.spots[dressNum].bought;
        }

        protected override void InstantiateDress(int dressNum)
        {
            // Hidden first, so an item with no entry or no material shows no spots.
            spotsTransform.gameObject.SetActive(false);

            if (data.spots[dressNum] != null && data.spots[dressNum].material != null)
            {
                spotsTransform.gameObject.SetActive(true);
                if (magicRenderer != null)
                {
                    // A new material instance is assigned on each change, so the shared asset is
                    // never modified; the previous instance is destroyed, so none accumulate.
                    Destroy(magicRenderer.material);
                    magicRenderer.material = new Material(data.spots[dressNum].material);
                }
            }
        }

        protected override void SetInitialDress()
        {
            // Restores the stored spots index through ChangeDress.
            currentIndexDress = ChangeDress(data.spotCurrentIndex);
        }

        protected override void BuyDress()
        {
            // Money is checked again at click time. On success the item is marked bought, redrawn
            // so it becomes the stored index, and saved.
            if (CheckIfPlayerHasMoneyForBuying())
            {
                moneyData.Money -= GetDressPrice();
                data.spots[currentIndexDress].bought = true;
                buyDressButton.gameObject.SetActive(false);
                ChangeDress(currentIndexDress);
                saveData.Save();
                Bought?.Invoke();
            }
        }

        protected override bool CheckIfPlayerHasMoneyForBuying()
        {
            return moneyData.Money >= GetDressPrice();
        }

        protected override int GetDressPrice()
        {
            return data.spots[currentIndexDress].price;
        }

        protected override void SetDressAsCurrent(int dressNumber, bool dressBought)
        {
            // Only a bought item becomes the stored selection; previewing an unbought one leaves
            // spotCurrentIndex unchanged.
            if (dressBought) data.spotCurrentIndex = dressNumber;
        }

        protected override int GetDressArrayLength()
        {
            return data.spots.Length;
        }
    }
}
