/*
 * Keeps one CustomizationSaveData object and writes it to FilePath with a DataContractSerializer.
 * Save calls the snapshot's own Save before writing it. When no file exists, Load falls back to
 * the snapshot's defaults; otherwise it replaces the snapshot with the file's contents and then
 * calls its Load.
 */
using System.IO;
using System.Runtime.Serialization;
using UnityEngine;

namespace VallaTra.Data
{
    /// <summary>
    /// Writes the customization snapshot to a file under the persistent data path and reads it back.
    /// </summary>
    [System.Serializable]
    public class SaveData
    {
        public const string FileName = "customization.save";

        private CustomizationSaveData customizationSaveData = new CustomizationSaveData();
        private static readonly DataContractSerializer serializer = new DataContractSerializer(typeof(CustomizationSaveData));

        public static string FilePath => Path.Combine(Application.persistentDataPath, FileName);

        public void Save()
        {
            customizationSaveData.Save();
            // File.Create overwrites any existing file, so the file holds only the latest
            // snapshot.
            using (var stream = File.Create(FilePath))
            {
                serializer.WriteObject(stream, customizationSaveData);
            }
        }

        public void Load()
        {
            if (!File.Exists(FilePath))
            {
                customizationSaveData.LoadDefault();
                return;
            }

            using (var stream = File.OpenRead(FilePath))
            {
                customizationSaveData = (CustomizationSaveData)serializer.ReadObject(stream);
            }
            customizationSaveData.Load();
        }
    }
}
