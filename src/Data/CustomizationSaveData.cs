/*
 * Moves customization progress between the shared CustomizationData held by GameData and a
 * serializable snapshot of plain fields. Save copies the first-launch and tutorial flags, the
 * bought flag of each magic, skin and spot item, the three current indexes and the phenotype into
 * private fields. Load writes those fields back into the shared data, and LoadDefault resets the
 * shared data to a fresh-start state. Data is looked up from the singleton on every access, so
 * each call works on whatever CustomizationData GameData holds at that moment.
 */
using VallaTra.Menu.Customization;
using VallaTra.Utils;
using UnityEngine;

namespace VallaTra.Data
{
    [System.Serializable]
    public class CustomizationSaveData : ISavable
    {
        private bool firstLaunch;
        private bool showTutorial;
        private bool[] boughtMagic, boughtSkins, boughtSpots;
        private CustomizationData.Phenotype phenotype;
        /// <summary>
        /// tuskCurrentIndex stores the shared magicCurrentIndex: Save fills it from
        /// magicCurrentIndex, and Load passes it to the magic parameter of
        /// LoadCustomizationIndexes.
        /// </summary>
        private int tuskCurrentIndex, skinCurrentIndex, spotsCurrentIndex;

        public CustomizationData Data => Singleton<GameData>.Instance.customiztionData;

        public void Load()
        {
            // A list grown since saving keeps the configured bought flags of its new items.
            this.Data.firstLaunch = firstLaunch;
            this.Data.showTutorial = showTutorial;
            LoadArray(ref boughtMagic, this.Data.magic);
            LoadArray(ref boughtSkins, this.Data.skins);
            LoadArray(ref boughtSpots, this.Data.spots);

            // Arguments follow the parameter order skin, magic, spot, so the magic index saved in
            // tuskCurrentIndex returns to magicCurrentIndex.
            LoadCustomizationIndexes(skinCurrentIndex, tuskCurrentIndex, spotsCurrentIndex);
            LoadPhenotype(phenotype);
        }

        public void LoadDefault()
        {
            this.Data.firstLaunch = true;
            this.Data.showTutorial = true;
            firstLaunch = true;
            showTutorial = true;

            // Each list must hold at least one item, since index 0 is set. The first magic, skin
            // and spot start bought and every other starts unbought; because the new array has the
            // list's full length, LoadArray overwrites every configured bought flag.
            boughtMagic = new bool[this.Data.magic.Length];
            boughtMagic[0] = true;
            LoadArray(ref boughtMagic, this.Data.magic);

            boughtSkins = new bool[this.Data.skins.Length];
            boughtSkins[0] = true;
            LoadArray(ref boughtSkins, this.Data.skins);
 
            boughtSpots = new bool[this.Data.spots.Length];
            boughtSpots[0] = true;          
            LoadArray(ref boughtSpots, this.Data.spots);
            // Resets every phenotype value to 0. Only the shared data changes here; the private
            // index and phenotype fields keep their values until Save runs.
            LoadPhenotype(
                new CustomizationData.Phenotype() {
                    bellyFat = 0,
                    bellyThin = 0,
                    ears = 0,
                    back = 0,
                    neckThin = 0,
                    face1 = 0,
                    eyes = 0,
                    face2 = 0,
                    tail = 0,
                    legsFrontThin = 0,
                    legsBackThin = 0,
                    legsBackThick = 0,
                    legsFrontThick = 0
                });
            LoadCustomizationIndexes(0, 0, 0);
        }

        public void Save()
        {
            firstLaunch = this.Data.firstLaunch;
            showTutorial = this.Data.showTutorial;
            SaveArray(ref boughtMagic, this.Data.magic);
            SaveArray(ref boughtSkins, this.Data.skins);
            SaveArray(ref boughtSpots, this.Data.spots);
            SaveCustomizationIndexes(this.Data.skinCurrentIndex, this.Data.magicCurrentIndex, this.Data.spotCurrentIndex);
            SavePhenotype(this.Data.phenotype);
        }

        private void SaveCustomizationIndexes(int skin, int magic, int spot)
        {
            skinCurrentIndex = skin;
            tuskCurrentIndex = magic;
            spotsCurrentIndex = spot;
        }

        private void SaveArray(ref bool[] saveArray, CustomizationItem[] arrayToBeSaved)
        {
            // A fresh array sized to the current list replaces the old one, so the saved length
            // follows the configured list; 5 skins save 5 flags.
            saveArray = new bool[arrayToBeSaved.Length];
            for (int i = 0; i < arrayToBeSaved.Length; i++)
            {
                saveArray[i] = arrayToBeSaved[i].bought;
            }
        }

        private void SavePhenotype(CustomizationData.Phenotype phenotypeData)
        {
            // Stores a new Phenotype built from the shared one by its copy constructor, rather
            // than keeping the shared reference.
            phenotype = new CustomizationData.Phenotype(phenotypeData);
        }

        private void LoadCustomizationIndexes(int skinCurrentIndex, int magicCurrentIndex, int spotIndex)
        {
            this.Data.skinCurrentIndex = skinCurrentIndex;
            this.Data.magicCurrentIndex = magicCurrentIndex;
            this.Data.spotCurrentIndex = spotIndex;
        }

        private void LoadArray(ref bool[] loadedArray, CustomizationItem[] arrayToLoadInfoInto)
        {
            // Stops at the shorter length. With 5 saved flags and 3 items, the last 2 flags are
            // ignored.
            for (int i = 0; i < arrayToLoadInfoInto.Length && i < loadedArray.Length; i++)
            {
                arrayToLoadInfoInto[i].bought = loadedArray[i];
            }
        }

        private void LoadPhenotype(CustomizationData.Phenotype phenotype)
        {
            // Updates the Phenotype object Data already holds through SetValues instead of
            // assigning a new object to Data.
            this.Data.phenotype.SetValues(phenotype);
        }

    }
}
