/*
 * Drives a freshly loaded scene through text commands and checks the customization menu. Opening
 * pauses the game and animates the preview in unscaled time, while closing saves, resumes and
 * dresses the player. The left and right arrows cycle skins, spot patterns and magic, and the buy
 * buttons follow the money. The rewarded video pays by the economy level, and the sliders'
 * phenotype survives the next load.
 */
using System.IO;
using Example;
using UnityEngine;
using VallaTra.Data;
using Xunit;

namespace Tests
{
    public class CustomizationMenuTests : SceneTest
    {
        /// <summary>
        /// Names the texture under the _MainTex property of the preview renderer's material, which
        /// the arrows change while browsing skins.
        /// </summary>
        private static string PreviewSkin(Scene scene) => scene.Preview.material.GetTexture("_MainTex").name;

        [Fact]
        public void OpenPausesAndShowsCloseSavesResumesAndDressesThePlayer()
        {
            var scene = Scene.Load();
            Run(scene, "click open");
            Assert.Equal(0f, Time.timeScale);
            Assert.True(scene.CustomizationMenu.activeSelf);
            Assert.True(scene.PreviewCamera.enabled);
            // The preview animator must run in unscaled time, or it would stand still while
            // timeScale is 0 with the menu open.
            Assert.Equal(AnimatorUpdateMode.UnscaledTime, scene.PreviewAnimator.updateMode);

            Run(scene, "click skinRight", "click skinBuy", "click close");
            Assert.True(File.Exists(SaveData.FilePath));
            Assert.False(scene.CustomizationMenu.activeSelf);
            Assert.False(scene.PreviewCamera.enabled);
            Assert.Equal(AnimatorUpdateMode.Normal, scene.PreviewAnimator.updateMode);
            Assert.Equal("skin1", scene.Player.material.GetTexture("_MainTex").name);
            Assert.Equal(1f, Time.timeScale);
            // The HUD is at scale 0 the moment the menu closes and back at 1 once the wait command
            // has run with 1, so it grows back over time rather than at once.
            Assert.Equal(0f, scene.Hud.localScale.x);
            Run(scene, "wait 1");
            Assert.Equal(1f, scene.Hud.localScale.x);
        }

        [Fact]
        public void SkinsWrapBothWaysAndBuyOnlyWithEnoughMoney()
        {
            var scene = Scene.Load();
            var data = scene.Data.customiztionData;
            // Going left from the first of three skins wraps to the last, skin2, whose price of
            // 250 is above the 200 a fresh scene holds, so its buy button shows but can't be
            // pressed.
            Run(scene, "click open", "click skinLeft");
            Assert.Equal("skin2", PreviewSkin(scene));
            Assert.Equal("250", scene.Prices["skin"].text);
            Assert.True(scene.Buttons["skinBuy"].gameObject.activeSelf);
            Assert.False(scene.Buttons["skinBuy"].interactable);
            // Calls scene.Run directly rather than the Run helper, because the helper requires
            // every command to be carried out and this click must be refused with the message
            // checked here.
            Assert.Equal("skinBuy can't be used now", scene.Run("click skinBuy"));
            // Previewing an unbought skin leaves the current index where it was.
            Assert.Equal(0, data.skinCurrentIndex);

            // Going right from the last skin wraps to the first.
            Run(scene, "click skinRight");
            Assert.Equal("skin0", PreviewSkin(scene));
            Run(scene, "click skinRight", "click skinBuy");
            // 120 left from 200 means skin1 cost 80, and the bought skin becomes current and hides
            // its buy button.
            Assert.Equal(120, scene.Data.moneyData.Money);
            Assert.True(data.skins[1].bought);
            Assert.Equal(1, data.skinCurrentIndex);
            Assert.False(scene.Buttons["skinBuy"].gameObject.activeSelf);

            // With skin2 previewed again, raising the money to its price of 250 makes its buy
            // button interactable without another click, while the current index stays on the
            // bought skin1.
            Run(scene, "click skinRight");
            scene.Data.moneyData.Money = 250;
            Assert.True(scene.Buttons["skinBuy"].interactable);
            Assert.Equal(1, data.skinCurrentIndex);
        }

        [Fact]
        public void BoughtSpotPatternBecomesCurrentAndTheEntryWithoutMaterialHidesSpots()
        {
            var scene = Scene.Load();
            var data = scene.Data.customiztionData;
            // Entry 0 of the spots is bought by default and shows no spots at all, so the spots
            // object starts inactive.
            Assert.False(scene.Spots.gameObject.activeSelf);
            Run(scene, "click open", "click spotsRight", "click spotsBuy");
            Assert.Equal("spots1", scene.Spots.material.name);
            // The price of 40 shown for spots1 plus the 160 left give the 200 a fresh scene holds.
            Assert.Equal((160, true, 1), (scene.Data.moneyData.Money, data.spots[1].bought, data.spotCurrentIndex));

            // Closing drops a previewed unbought pattern for the current one.
            Run(scene, "click spotsRight", "click close");
            // The price label shows the 40 of the current spots1 again rather than the price of
            // the previewed spots2.
            Assert.Equal(("spots1", "40", 1), (scene.Spots.material.name, scene.Prices["spots"].text, data.spotCurrentIndex));

            // Going left from spots1 lands on entry 0, which is already bought, so selecting it
            // makes it current at once and hides the spots, unlike an unbought entry, which is
            // only previewed.
            Run(scene, "click open", "click spotsLeft");
            Assert.False(scene.Spots.gameObject.activeSelf);
            Assert.Equal(0, data.spotCurrentIndex);
        }

        [Fact]
        public void BoughtMagicBecomesCurrent()
        {
            var scene = Scene.Load();
            var data = scene.Data.customiztionData;
            Run(scene, "click open", "click magicRight", "click magicBuy");
            Assert.Equal("magic1", scene.Magic.material.name);
            // 140 left from 200 means magic1 cost 60.
            Assert.Equal((140, true, 1), (scene.Data.moneyData.Money, data.magic[1].bought, data.magicCurrentIndex));
        }

        [Fact]
        public void RewardPaysFortyTimesTheEconomyLevelAtLeastOnce()
        {
            var scene = Scene.Load();
            var economy = scene.Data.upgradeData.GetUpgradeByName("economyUpgrName");
            Run(scene, "click open");
            // The level is changed between rewards and each change counts, so the reward reads the
            // level when the video pays, not when the menu opens.
            economy.CurrentUpgradeLevel = 0;
            Run(scene, "click reward");
            // From 200, level 0 pays 40, so a level below 1 counts as 1.
            Assert.Equal(240, scene.Data.moneyData.Money);
            economy.CurrentUpgradeLevel = 3;
            Run(scene, "click reward");
            // Level 3 adds 3 × 40 = 120 to the 240.
            Assert.Equal(360, scene.Data.moneyData.Money);
        }

        [Fact]
        public void SliderWritesTruncatedPhenotypeAndBlendShapeThatTheNextStartShows()
        {
            var scene = Scene.Load();
            // 37.9 is stored as 37, cut toward zero rather than rounded, and the close writes the
            // save file that the next load reads.
            Run(scene, "click open", "slide face2 37.9", "slide legsBackThick 80", "click close");
            Assert.Equal((37, 80), (scene.Data.customiztionData.phenotype.face2, scene.Data.customiztionData.phenotype.legsBackThick));
            // face2 and legsBackThick drive blend shapes 2 and 12 of the renderer.
            Assert.Equal((37f, 80f), (scene.Preview.GetBlendShapeWeight(2), scene.Preview.GetBlendShapeWeight(12)));

            // A second load in the same folder reads the saved phenotype back into the sliders and
            // both renderers; the slider gets 37, not 37.9, because only the whole number was
            // kept.
            var next = Scene.Load();
            Assert.Equal((37f, 80f), (next.Sliders["face2"].value, next.Sliders["legsBackThick"].value));
            Assert.Equal((37f, 80f), (next.Preview.GetBlendShapeWeight(2), next.Preview.GetBlendShapeWeight(12)));
            Assert.Equal((37f, 80f), (next.Player.GetBlendShapeWeight(2), next.Player.GetBlendShapeWeight(12)));
        }
    }
}
