/*
 * Runs the skin page of the customization menu: browsing skins with two arrow buttons, showing
 * each skin's texture on the player model, and selling unbought ones for money. Start wires the
 * open and close buttons, subscribes to money changes and restores the stored skin index. Browsing
 * previews any skin, but only a bought skin is written to the shared skinCurrentIndex. Opening
 * pauses game time and switches the preview animator to unscaled time; closing saves, resumes time
 * and applies the customization to the player. Start also sets the payout of a rewarded video
 * button.
 */
using VallaTra.Game;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Vallatra.Ad;
using VallaTra.Data;
using VallaTra.Skills;
using VallaTra.Utils;

namespace VallaTra.Menu.Customization
{
    public class CustomizationSkinController : MonoBehaviour
    {

        [Header("Model Refs")]
        [SerializeField] private RectTransform customizationRect;
        [SerializeField] private Camera imageCamera;
        [SerializeField] private Animator customizationCharAnimator;
        [SerializeField] private Transform playerModelTransform;
        [SerializeField] private Button customizationButton;   
        [SerializeField] private GameObject customizationMenu;
        [SerializeField] private Button customizationElement;
        [SerializeField] private Button rightButtonChangeSkin;
        [SerializeField] private Button leftButtonChangeSkin;
        [SerializeField] private Button buySkinButton;
        [SerializeField] private Text priceText;
        [SerializeField] private GameTimeController gameTime;
        [SerializeField] private CustomizationDressController magicDress;
        [SerializeField] private CustomizationDressController spotDress;
        [SerializeField] private RewardVideoButton reward; 
        [SerializeField] private PlayerCustomization playerCustomization;

        private readonly Quaternion START_ROTATION = Quaternion.Euler(0, 15.0f, 0);
        private CustomizationData data;
        
        protected MoneyData moneyData;
        protected SaveData saveData;
        
        private Material playerSkinMaterial;

        private int currentIndexSkin;
        private bool rotateModel;

        public int CurrentDressIndex
        {
            get
            {
                // Any index above the last gives 0 and any below 0 gives the last. With 4 skins, 7
                // returns 0 and -5 returns 3.
                int toBeReturned = currentIndexSkin;
                if (toBeReturned > data.skins.Length - 1) toBeReturned = 0;
                if (toBeReturned < 0) toBeReturned = data.skins.Length - 1;
                return toBeReturned;
            }
        }
         
        private void Start()
        {
            this.data = Singleton<GameData>.Instance.customiztionData;
            this.moneyData = Singleton<GameData>.Instance.moneyData;
            this.saveData = Singleton<GameData>.Instance.saveData;
            // Listeners run in the order added: this one saves, closes the menu and resumes time,
            // and then SaveOnExit saves again. The tween uses SetUpdate(true), so it runs on
            // unscaled time, scaling the rect from 0 to 1 over 0.5 s after a 0.3 s delay.
            customizationElement.onClick.AddListener(() =>
            {
                Singleton<GameData>.Instance.saveData.Save();
                EnableMenu(false);
                gameTime.Resume();
                customizationRect.localScale = Vector3.zero;
                customizationRect.DOScale(1f, .5f).SetUpdate(true).SetDelay(0.3f);
            });
            customizationElement.onClick.AddListener(SaveOnExit);
            customizationButton.onClick.AddListener(() =>
            {
                EnableMenu(true);
                gameTime.Pause();
            });
            // Redraws on every money change so the buy button's interactable state follows the
            // balance; OnDestroy removes the handler.
            moneyData.MoneyChanged += RedrawItems;
            // Must be fetched before RedrawItems runs, since ChangeSkin writes its texture into
            // this material.
            playerSkinMaterial = FindPlayerModelMaterial();
            SetChangeSkinButtons();
            // Taken from the stored index before the first redraw, so the menu opens on the saved
            // skin.
            currentIndexSkin = data.skinCurrentIndex;
            RedrawItems();
            EnableMenu(false);
            reward.SetReward(() => {
                // The payout is 40 times the economy upgrade level, with a floor of 1: level 0 or
                // 1 gives 40, and level 3 gives 120.
                int rewardMultiplier = Singleton<GameData>.Instance.upgradeData.GetUpgradeByName("economyUpgrName").CurrentUpgradeLevel;
                if (rewardMultiplier < 1)
                    rewardMultiplier = 1;
                Singleton<GameData>.Instance.moneyData.Money += 40 * rewardMultiplier;
            });
        }

        private void EnableMenu(bool v)
        {
            this.customizationMenu.SetActive(v);
            if (v)
            {
                imageCamera.enabled = true;
                magicDress.Refresh(true);
                spotDress.Refresh(true);
                // While the menu is open the preview animator runs on unscaled time, so it keeps
                // animating while game time is paused.
                customizationCharAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
            }
            else
            {
                imageCamera.enabled = false;
                // Applies the chosen customization to the player when the menu closes.
                playerCustomization.SetCustomization();
                magicDress.Refresh(false);
                spotDress.Refresh(false);
                customizationCharAnimator.updateMode = AnimatorUpdateMode.Normal;
            }
        }

        private void SaveOnExit()
        {
            saveData.Save();
        }


        private void RedrawItems()
        {
            ChangeSkin(currentIndexSkin);
        }

        private void OnDestroy()
        {
            moneyData.MoneyChanged -= RedrawItems;
        }

        private Material FindPlayerModelMaterial()
        {
            // In Unity, Renderer.materials returns instances for this renderer, so texture changes
            // through it don't alter the shared material asset.
            return this.playerModelTransform.gameObject.GetComponent<SkinnedMeshRenderer>().materials[0];
        }


        private void StopModelRotation()
        {
            rotateModel = false;
        }

        private void SetChangeSkinButtons()
        {
            rightButtonChangeSkin.onClick.AddListener(() =>
            {
                // The index is stepped first and ChangeSkin wraps it; going right from the last
                // skin lands on 0.
                currentIndexSkin = ChangeSkin(currentIndexSkin += 1);
            });

            leftButtonChangeSkin.onClick.AddListener(() =>
            {
                currentIndexSkin = ChangeSkin(currentIndexSkin -= 1);
            });
        }

        private int ChangeSkin(int skinNum)
        {
            // Same wrap as CurrentDressIndex.
            if (skinNum > data.skins.Length - 1) skinNum = 0;
            if (skinNum < 0) skinNum = data.skins.Length - 1;
     
            // The texture is shown whether or not the skin is bought, as a preview.
            playerSkinMaterial.SetTexture("_MainTex", data.skins[skinNum].playerSkin);

            bool boughtSkin = data.skins[skinNum].bought;
            buySkinButton.gameObject.SetActive(!boughtSkin);
            currentIndexSkin = skinNum;
            priceText.text = data.skins[currentIndexSkin].price.ToString();
            buySkinButton.interactable = CheckIfPlayerHasMoneyForBuying();

            // Only a bought skin becomes the stored selection. Browsing an unbought one leaves
            // skinCurrentIndex on the last bought skin.
            if (boughtSkin) data.skinCurrentIndex = skinNum;

            if (!boughtSkin)
            {
                // Listeners are cleared first, so repeated redraws leave a single BuySkin handler
                // on the button.
                buySkinButton.onClick.RemoveAllListeners();
                buySkinButton.onClick.AddListener(() => BuySkin());
            }

            return skinNum;
        }

        private void BuySkin()
        {
            // Money is checked again at click time, since the balance may have changed after the
            // button's state was set.
            if (CheckIfPlayerHasMoneyForBuying())
            {
                moneyData.Money -= data.skins[currentIndexSkin].price;
                data.skins[currentIndexSkin].bought = true;
                buySkinButton.gameObject.SetActive(false);
                // Redrawing the now-bought skin stores it as skinCurrentIndex before the save.
                ChangeSkin(currentIndexSkin);
                saveData.Save();
                Bought?.Invoke();
            }
        }

        private bool CheckIfPlayerHasMoneyForBuying()
        {
            return moneyData.Money >= data.skins[currentIndexSkin].price;
        }

        private void SetInitialSkin()
        {
            currentIndexSkin = ChangeSkin(data.skinCurrentIndex);
        }

        /// <summary>
        /// Invoked after each successful purchase.
        /// </summary>
        public Action Bought;
    }
}
