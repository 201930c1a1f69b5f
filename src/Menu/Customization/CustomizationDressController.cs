using System;
using UnityEngine;
using UnityEngine.UI;
using VallaTra.Data;
using VallaTra.Utils;

namespace VallaTra.Menu.Customization
{
    /// <summary>
    /// Shop over one list of dresses: cycles its entries, shows the price and buys with money.
    /// Subclasses name the list, its saved current index and how an entry is shown.
    /// </summary>
    public abstract class CustomizationDressController : MonoBehaviour
    {
        [SerializeField] private Button rightButtonChangeDress;
        [SerializeField] private Button leftButtonChangeDress;
        [SerializeField] protected Button buyDressButton;
        [SerializeField] private Text priceText;

        protected CustomizationData data;
        protected MoneyData moneyData;
        protected SaveData saveData;
        protected int currentIndexDress;

        private void Awake()
        {
            // Taken before any Start, since the skin controller refreshes this shop from its own Start.
            this.data = Singleton<GameData>.Instance.customiztionData;
            this.moneyData = Singleton<GameData>.Instance.moneyData;
            this.saveData = Singleton<GameData>.Instance.saveData;
        }

        protected virtual void Start()
        {
            rightButtonChangeDress.onClick.AddListener(() =>
            {
                currentIndexDress = ChangeDress(currentIndexDress + 1);
            });

            leftButtonChangeDress.onClick.AddListener(() =>
            {
                currentIndexDress = ChangeDress(currentIndexDress - 1);
            });

            moneyData.MoneyChanged += RedrawItems;
            SetInitialDress();
        }

        /// <summary>
        /// Shows the saved current dress again, so a previewed unbought one is dropped when the
        /// menu opens or closes.
        /// </summary>
        public void Refresh(bool menuOpened)
        {
            SetInitialDress();
        }

        private void RedrawItems()
        {
            ChangeDress(currentIndexDress);
        }

        private void OnDestroy()
        {
            moneyData.MoneyChanged -= RedrawItems;
        }

        protected int ChangeDress(int dressNum)
        {
            if (dressNum > GetDressArrayLength() - 1) dressNum = 0;
            if (dressNum < 0) dressNum = GetDressArrayLength() - 1;

            InstantiateDress(dressNum);

            bool dressBought = IsBought(dressNum);
            buyDressButton.gameObject.SetActive(!dressBought);
            currentIndexDress = dressNum;
            priceText.text = GetDressPrice().ToString();
            buyDressButton.interactable = CheckIfPlayerHasMoneyForBuying();

            SetDressAsCurrent(dressNum, dressBought);

            if (!dressBought)
            {
                buyDressButton.onClick.RemoveAllListeners();
                buyDressButton.onClick.AddListener(BuyDress);
            }

            return dressNum;
        }

        protected virtual bool CheckIfPlayerHasMoneyForBuying()
        {
            return moneyData.Money >= GetDressPrice();
        }

        protected abstract bool IsBought(int dressNum);

        protected abstract void InstantiateDress(int dressNum);

        protected abstract void SetInitialDress();

        protected abstract void BuyDress();

        protected abstract int GetDressPrice();

        protected abstract void SetDressAsCurrent(int dressNumber, bool dressBought);

        protected abstract int GetDressArrayLength();

        public Action Bought;
    }
}
