/*
 * Checks the save file round trip through fresh scene loads. Without a file, the skins, spots and
 * magic lists each hold three items with only the first bought, and every current index is 0. A
 * saved file brings back flags, indexes and phenotype values, and a file holding fewer items than
 * a list keeps the defaults for the missing ones.
 */
using Example;
using VallaTra.Data;
using Xunit;

namespace Tests
{
    public class SaveTests : SceneTest
    {
        [Fact]
        public void WithoutSaveFileTheDefaultsLoad()
        {
            var data = Scene.Load().Data.customiztionData;
            Assert.True(data.firstLaunch);
            Assert.True(data.showTutorial);
            foreach (var items in new[] { data.skins, data.spots, data.magic })
                Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(items, item => item.bought));
            Assert.Equal((0, 0, 0), (data.skinCurrentIndex, data.spotCurrentIndex, data.magicCurrentIndex));
        }

        [Fact]
        public void NextStartLoadsTheSavedFlagsIndexesAndPhenotype()
        {
            var scene = Scene.Load();
            var data = scene.Data.customiztionData;
            data.firstLaunch = false;
            data.skins[1].bought = data.spots[1].bought = data.magic[2].bought = true;
            (data.skinCurrentIndex, data.spotCurrentIndex, data.magicCurrentIndex) = (1, 0, 2);
            data.phenotype.tail = 12;
            data.phenotype.ears = 55;
            scene.Data.saveData.Save();
            // Changed after saving, so the 12 read back below shows the load comes from the file,
            // not from the object still in memory.
            data.phenotype.tail = 99;

            var loaded = Scene.Load().Data.customiztionData;
            Assert.False(loaded.firstLaunch);
            Assert.True(loaded.showTutorial);
            Assert.Equal((true, true, false), (loaded.skins[0].bought, loaded.skins[1].bought, loaded.skins[2].bought));
            Assert.Equal((true, true, false), (loaded.spots[0].bought, loaded.spots[1].bought, loaded.spots[2].bought));
            Assert.Equal((true, false, true), (loaded.magic[0].bought, loaded.magic[1].bought, loaded.magic[2].bought));
            Assert.Equal((1, 0, 2), (loaded.skinCurrentIndex, loaded.spotCurrentIndex, loaded.magicCurrentIndex));
            Assert.Equal((12, 55), (loaded.phenotype.tail, loaded.phenotype.ears));
        }

        [Fact]
        public void ASaveFromBeforeAnItemWasAddedStillLoads()
        {
            var scene = Scene.Load();
            var data = scene.Data.customiztionData;
            // The save holds only two skins; on load the third skin comes from the defaults,
            // unbought.
            data.skins = data.skins[..2];
            data.skins[1].bought = true;
            scene.Data.saveData.Save();

            var loaded = Scene.Load().Data.customiztionData;
            Assert.Equal((true, true, false), (loaded.skins[0].bought, loaded.skins[1].bought, loaded.skins[2].bought));
        }
    }
}
