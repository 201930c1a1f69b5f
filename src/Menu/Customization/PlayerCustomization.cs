/*
 * Applies the saved choice to the in-game player: the current skin's texture goes onto the
 * renderer's first material as _MainTex, and each of the thirteen phenotype values becomes the
 * weight of the matching BlendShapes entry. Nothing here runs by itself; SetCustomization reads
 * the GameData instance, which exists only once GameData's Awake has run.
 */
using UnityEngine;
using VallaTra.Data;
using VallaTra.Utils;
using static VallaTra.Menu.Customization.CustomizationPhenotype;

namespace VallaTra.Menu.Customization
{
    /// <summary>
    /// Puts the saved skin and body shape on the in-game player's mesh.
    /// </summary>
    public class PlayerCustomization : MonoBehaviour
    {
        [SerializeField] private SkinnedMeshRenderer playerSMR;

        public void SetCustomization()
        {
            var data = Singleton<GameData>.Instance.customiztionData;
            // skinCurrentIndex must lie within skins, or the indexing throws.
            playerSMR.materials[0].SetTexture("_MainTex", data.skins[data.skinCurrentIndex].playerSkin);

            var phenotype = data.phenotype;
            SetBlendShape(BlendShapes.Eyes, phenotype.eyes);
            SetBlendShape(BlendShapes.Face1, phenotype.face1);
            SetBlendShape(BlendShapes.Face2, phenotype.face2);
            SetBlendShape(BlendShapes.Ears, phenotype.ears);
            SetBlendShape(BlendShapes.BellyThin, phenotype.bellyThin);
            SetBlendShape(BlendShapes.BellyFat, phenotype.bellyFat);
            SetBlendShape(BlendShapes.Back, phenotype.back);
            SetBlendShape(BlendShapes.NeckThin, phenotype.neckThin);
            SetBlendShape(BlendShapes.Tail, phenotype.tail);
            SetBlendShape(BlendShapes.LegsFrontThin, phenotype.legsFrontThin);
            SetBlendShape(BlendShapes.LegsBackThin, phenotype.legsBackThin);
            SetBlendShape(BlendShapes.LegsFrontThick, phenotype.legsFrontThick);
            SetBlendShape(BlendShapes.LegsBackThick, phenotype.legsBackThick);
        }

        private void SetBlendShape(BlendShapes blendShape, int value)
        {
            // The enum's numeric value is used as the blend shape index.
            playerSMR.SetBlendShapeWeight((int)blendShape, value);
        }
    }
}
