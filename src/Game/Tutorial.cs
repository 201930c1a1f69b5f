/*
 * Shows the tutorial panel on request, but only when the shared customization data's showTutorial
 * flag is set.
 */
using UnityEngine;
using VallaTra.Data;
using VallaTra.Utils;

namespace VallaTra.Game
{
    public class Tutorial : MonoBehaviour
    {
        [SerializeField] private GameObject tutorialPanel;

        public void StartTutorial()
        {
            if (Singleton<GameData>.Instance.customiztionData.showTutorial)
                tutorialPanel.SetActive(true);
        }
    }
}
