/*
 * Maps text keys to English strings in a fixed dictionary; GetTextByKey throws
 * KeyNotFoundException for a key that is not in it.
 */
using System.Collections.Generic;
using VallaTra.Utils;

namespace VallaTra.Game
{
    /// <summary>
    /// English texts of the keys the menus ask for.
    /// </summary>
    public class LocalizationService : Singleton<LocalizationService>
    {
        /// <summary>
        /// alsoNeedToChooseSex begins with a space, which fits it to follow another text directly.
        /// </summary>
        private readonly Dictionary<string, string> texts = new Dictionary<string, string>
        {
            { "charNameTooShort", "The name needs at least 2 characters." },
            { "alsoNeedToChooseSex", " Also choose male or female." },
            { "chooseMaleFemale", "Choose male or female." }
        };

        public string GetTextByKey(string key)
        {
            return texts[key];
        }
    }
}
