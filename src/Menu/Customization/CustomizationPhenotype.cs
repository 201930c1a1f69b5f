/*
 * Links thirteen UI sliders to the thirteen blend shapes of the customization mesh and to the
 * phenotype values in the customization data. On Start it reads the stored phenotype, moves each
 * slider to its value, applies every value to the mesh, and then registers one listener per
 * slider. Each listener truncates the slider's float value to an int, stores it in the phenotype
 * field it owns and sets the matching blend-shape weight, so a drag updates both the stored value
 * and the visible model.
 */
using UnityEngine;
using UnityEngine.UI;
using VallaTra.Data;
using VallaTra.Utils;

namespace VallaTra.Menu.Customization
{
    public class CustomizationPhenotype : MonoBehaviour
    {
        /// <summary>
        /// Each member's integer value is used directly as the blend-shape index on
        /// customizationSMR, from Eyes at 0 to LegsBackThick at 12. The order must match the
        /// blend-shape order of the mesh; inserting or reordering members drives different shapes.
        /// </summary>
        public enum BlendShapes
        {
            Eyes = 0,
            Face1,
            Face2,
            Ears,
            BellyThin,
            BellyFat,
            Back,
            NeckThin,
            Tail,
            LegsFrontThin,
            LegsBackThin,
            LegsFrontThick,
            LegsBackThick
        }

        /// <summary>
        /// Each slider is tied to exactly one phenotype field and one BlendShapes member through
        /// its listener in Start; all of them must be assigned in the inspector.
        /// </summary>
        [SerializeField] private Slider eyesSlider, face1Slider, face2Slider,
                                         earsSlider, bellyThinSlider, bellyFatSlider,
                                         backSlider, neckThinSlider,tailSlider,
                                         legsFrontThinSlider, legsBackThinSlider,
                                         legsFrontThickSlider, legsBackThickSlider;
        [SerializeField] private SkinnedMeshRenderer customizationSMR;

        private void Start()
        {
            var phenotype = Singleton<GameData>.Instance.customiztionData.phenotype;

            // Slider values are set before any listener is added: in Unity, setting Slider.value
            // raises onValueChanged when the value changes, so doing this first keeps the load
            // from running the listeners. Because no listener fires, SetAllBlendShapes then
            // applies the values to the mesh directly. A stored value outside a slider's range is
            // clamped on the slider only; the mesh still gets the stored value.
            SetPhenotype(phenotype);
            SetAllBlendShapes(phenotype);

            eyesSlider.onValueChanged.AddListener(val => {
                // The cast truncates toward zero, so a drag to 37.8 stores 37 and sets weight 37.
                phenotype.eyes = (int)val;
                SetBlendShape(BlendShapes.Eyes, phenotype.eyes);
            });

            face1Slider.onValueChanged.AddListener(val => {
                phenotype.face1 = (int)val;
                SetBlendShape(BlendShapes.Face1, phenotype.face1);
            });

            face2Slider.onValueChanged.AddListener(val => {
                phenotype.face2 = (int)val;
                SetBlendShape(BlendShapes.Face2, phenotype.face2);
            });

            earsSlider.onValueChanged.AddListener(val => {
                phenotype.ears = (int)val;
                SetBlendShape(BlendShapes.Ears, phenotype.ears);
            });

            bellyThinSlider.onValueChanged.AddListener(val => {
                phenotype.bellyThin = (int)val;
                SetBlendShape(BlendShapes.BellyThin, phenotype.bellyThin);
            });

            bellyFatSlider.onValueChanged.AddListener(val => {
                phenotype.bellyFat = (int)val;
                SetBlendShape(BlendShapes.BellyFat, phenotype.bellyFat);
            });

            backSlider.onValueChanged.AddListener(val => {
                phenotype.back = (int)val;
                SetBlendShape(BlendShapes.Back, phenotype.back);
            });

            neckThinSlider.onValueChanged.AddListener(val => {
                phenotype.neckThin = (int)val;
                SetBlendShape(BlendShapes.NeckThin, phenotype.neckThin);
            });

            tailSlider.onValueChanged.AddListener(val => {
                phenotype.tail = (int)val;
                SetBlendShape(BlendShapes.Tail, phenotype.tail);
            });

            legsFrontThinSlider.onValueChanged.AddListener(val => {
                phenotype.legsFrontThin = (int)val;
                SetBlendShape(BlendShapes.LegsFrontThin, phenotype.legsFrontThin);
            });

            legsBackThinSlider.onValueChanged.AddListener(val => {
                phenotype.legsBackThin = (int)val;
                SetBlendShape(BlendShapes.LegsBackThin, phenotype.legsBackThin);
            });

            legsFrontThickSlider.onValueChanged.AddListener(val => {
                phenotype.legsFrontThick = (int)val;
                SetBlendShape(BlendShapes.LegsFrontThick, phenotype.legsFrontThick);
            });

            legsBackThickSlider.onValueChanged.AddListener(val => {
                phenotype.legsBackThick = (int)val;
                SetBlendShape(BlendShapes.LegsBackThick, phenotype.legsBackThick);
            });
        }

        /// <summary>
        /// Applies all thirteen values. Call order does not matter because each shape has its own
        /// index.
        /// </summary>
        private void SetAllBlendShapes(CustomizationData.Phenotype phenotype)
        {
            SetBlendShape(BlendShapes.Face1, phenotype.face1);
            SetBlendShape(BlendShapes.Eyes, phenotype.eyes);
            SetBlendShape(BlendShapes.Tail, phenotype.tail);
            SetBlendShape(BlendShapes.Face2, phenotype.face2);
            SetBlendShape(BlendShapes.Ears, phenotype.ears);
            SetBlendShape(BlendShapes.Back, phenotype.back);
            SetBlendShape(BlendShapes.BellyFat, phenotype.bellyFat);
            SetBlendShape(BlendShapes.NeckThin, phenotype.neckThin);
            SetBlendShape(BlendShapes.BellyThin, phenotype.bellyThin);
            
            SetBlendShape(BlendShapes.LegsFrontThin, phenotype.legsFrontThin);
            SetBlendShape(BlendShapes.LegsBackThin, phenotype.legsBackThin);
            SetBlendShape(BlendShapes.LegsFrontThick, phenotype.legsFrontThick);
            SetBlendShape(BlendShapes.LegsBackThick, phenotype.legsBackThick);
        }

        /// <summary>
        /// The value goes to the renderer unscaled, so the phenotype value is the blend-shape
        /// weight itself.
        /// </summary>
        private void SetBlendShape(BlendShapes blendShape, int value)
        {
            customizationSMR.SetBlendShapeWeight((int)blendShape, value);
        }

        /// <summary>
        /// Only moves the sliders; the mesh is updated by SetAllBlendShapes, which Start calls
        /// right after.
        /// </summary>
        private void SetPhenotype(CustomizationData.Phenotype phenotype)
        {
            this.eyesSlider.value = phenotype.eyes;
            this.face1Slider.value = phenotype.face1;
            this.face2Slider.value = phenotype.face2;
            this.earsSlider.value = phenotype.ears;
            this.bellyThinSlider.value = phenotype.bellyThin;
            this.bellyFatSlider.value = phenotype.bellyFat;
            this.backSlider.value = phenotype.back;
            this.neckThinSlider.value = phenotype.neckThin;
            this.tailSlider.value = phenotype.tail;

            this.legsFrontThinSlider.value = phenotype.legsFrontThin;
            this.legsBackThinSlider.value = phenotype.legsBackThin;
            this.legsFrontThickSlider.value = phenotype.legsFrontThick;
            this.legsBackThickSlider.value = phenotype.legsBackThick;
        }
    }
}
