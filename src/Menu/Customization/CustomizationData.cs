/*
 * Holds the three shop lists, the chosen index into each, two launch flags and a Phenotype of
 * thirteen int body-shape values. Phenotype's copy constructor and SetValues copy every field one
 * by one, so a field added to Phenotype must also be added to SetValues, or copies keep its
 * default value.
 */
namespace VallaTra.Menu.Customization
{
    /// <summary>
    /// Live customization state: the shop lists, the current choice of each and the body shape.
    /// </summary>
    [System.Serializable]
    public class CustomizationData
    {
        public bool firstLaunch;
        public bool showTutorial;
        public CustomizationItem[] magic, skins, spots;
        public int skinCurrentIndex, magicCurrentIndex, spotCurrentIndex;
        /// <summary>
        /// Created together with the object, so phenotype is non-null unless it is reassigned.
        /// </summary>
        public Phenotype phenotype = new Phenotype();

        [System.Serializable]
        public class Phenotype
        {
            public int eyes, face1, face2, ears, bellyThin, bellyFat, back, neckThin, tail,
                       legsFrontThin, legsBackThin, legsFrontThick, legsBackThick;

            public Phenotype()
            {
            }

            public Phenotype(Phenotype other)
            {
                SetValues(other);
            }

            public void SetValues(Phenotype other)
            {
                eyes = other.eyes;
                face1 = other.face1;
                face2 = other.face2;
                ears = other.ears;
                bellyThin = other.bellyThin;
                bellyFat = other.bellyFat;
                back = other.back;
                neckThin = other.neckThin;
                tail = other.tail;
                legsFrontThin = other.legsFrontThin;
                legsBackThin = other.legsBackThin;
                legsFrontThick = other.legsFrontThick;
                legsBackThick = other.legsBackThick;
            }
        }
    }
}
