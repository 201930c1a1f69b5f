/*
 * Runs the first-launch screen where the player names the character and picks a gender before play
 * starts. Start fetches the customization data and player stats and, only when firstLaunch is set,
 * starts StartMenu, which pauses game time, opens the menu and avatar camera, and wires the input
 * and buttons. The name field and gender buttons write straight into the player stats. The start
 * button lets the game continue only when the name has at least two characters and a gender has
 * been picked; otherwise it shows a localized message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static VallaTra.Skills.SkillData;
using VallaTra.Data;
using VallaTra.Skills;
using VallaTra.Game;
using VallaTra.Utils;

namespace VallaTra.Menu.Customization
{
    public class CustomizationSexAndName : MonoBehaviour
    {
        [SerializeField] private Camera cameraAvatar;
        [SerializeField] private Tutorial tutorial;
        [SerializeField] private GameTimeController time;
        [SerializeField] private GameObject customizationMenu;
        [SerializeField] private InputField input;
        [SerializeField] private Button male;
        [SerializeField] private Button female;
        [SerializeField] private Button startGame;
        [SerializeField] private GUITextFadeOut textMessage;
        
        private CustomizationData dataCustomization;
        private SkillData skillData;
        private SkillData.CharacterSkills playerInfo;

        private bool sexChosen;
        
        private void Start()
        {
            dataCustomization = Singleton<GameData>.Instance.customiztionData;
            skillData = Singleton<GameData>.Instance.skillData;
            playerInfo = this.skillData.GetPlayerStats();
            if (!this.dataCustomization.firstLaunch) return;

            StartCoroutine(StartMenu());
        }

        private IEnumerator StartMenu()
        {
            // Waits one frame, so the pause and menu setup run after the Start calls of the other
            // objects in the scene's first frame.
            yield return null;
            this.time.Pause();
            this.input.caretBlinkRate = 0.5f;
            this.customizationMenu.SetActive(true);
            this.cameraAvatar.enabled = true;
            this.sexChosen = false;
            // Caps names at 25 characters; the lower bound of 2 is checked by ValidateShortName.
            this.input.characterLimit = 25;

            this.input.onValueChanged.AddListener(i => {
                // Runs on every edit, so playerInfo.Name always holds the current field text that
                // the start button validates.
                this.playerInfo.Name = i;
            });

            this.male.onClick.AddListener(() => {
                this.sexChosen = true;
                this.playerInfo.gender = SkillData.Gender.Male;
                // The chosen button's image gets alpha 1 and the other gets 0.5, keeping their
                // RGB, to show the current pick. Pressing the same button again just sets the same
                // values.
                var color = this.male.gameObject.GetComponent<Image>().color;
                this.male.gameObject.GetComponent<Image>().color = new Color(color.r, color.g, color.b, 1.0f);
                var color2 = this.female.gameObject.GetComponent<Image>().color;
                this.female.gameObject.GetComponent<Image>().color = new Color(color2.r, color2.g, color2.b, 0.5f);
            });

            this.female.onClick.AddListener(() => {
                this.sexChosen = true;
                this.playerInfo.gender = SkillData.Gender.Female;
                var color = this.male.gameObject.GetComponent<Image>().color;
                this.male.gameObject.GetComponent<Image>().color = new Color(color.r, color.g, color.b, 0.5f);
                var color2 = this.female.gameObject.GetComponent<Image>().color;
                this.female.gameObject.GetComponent<Image>().color = new Color(color2.r, color2.g, color2.b, 1.0f);
            });
            
            this.startGame.onClick.AddListener(() =>
            {
                // The message is built name problem first, then the sex message, whose key depends
                // on whether a name message is already present. For example, a name of "A" and no
                // gender gives charNameTooShort followed by alsoNeedToChooseSex.
                string description = string.Empty;

                bool isShortNameValid = ValidateShortName();
                if (!isShortNameValid)
                    description += Singleton<LocalizationService>.Instance.GetTextByKey("charNameTooShort");

                bool isSexChoosen = ValidateSex();
                
                if (!isSexChoosen)
                {
                    if (description != string.Empty)
                    {
                        description += Singleton<LocalizationService>.Instance.GetTextByKey("alsoNeedToChooseSex");
                    }
                    else
                    {
                        description += Singleton<LocalizationService>.Instance.GetTextByKey("chooseMaleFemale");
                    }
                }

                if (isShortNameValid && isSexChoosen)
                {
                    this.time.Resume();
                    this.customizationMenu.SetActive(false);
                    // firstLaunch is cleared before Save, so the saved state records that this
                    // screen was completed and Start skips it next time.
                    dataCustomization.firstLaunch = false;
                    this.cameraAvatar.enabled = false;
                    Singleton<GameData>.Instance.saveData.Save();
                    tutorial.StartTutorial();
                }
                else
                {
                    this.textMessage.WriteRealtime(description);
                }
            });
        }

        private bool ValidateSex()
        {
            return this.sexChosen;
        }

        private bool ValidateShortName()
        {
            // A name of zero or one character fails; two or more pass.
            return this.playerInfo.Name.Length > 1;
        }
    }
}
