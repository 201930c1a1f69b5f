// The engine's part of the game: builds the objects the scene would hold, sets their serialized
// fields as the scene file would, loads them, and turns typed commands into clicks, typing,
// slider moves and frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Vallatra.Ad;
using VallaTra.Data;
using VallaTra.Game;
using VallaTra.Menu.Customization;
using VallaTra.Skills;

namespace Example
{
    /// <summary>
    /// Holds what Build creates, so Run can drive controls by name and State can print what the
    /// game code did to them.
    /// </summary>
    public class Scene
    {
        /// <summary>
        /// Each name must equal a Phenotype field, which State reads by reflection, and with Slider
        /// appended a CustomizationPhenotype field that Build sets; the 13 names also set how many
        /// weights Weights prints.
        /// </summary>
        public static readonly string[] SliderNames =
        {
            "eyes", "face1", "face2", "ears", "bellyThin", "bellyFat", "back", "neckThin", "tail",
            "legsFrontThin", "legsBackThin", "legsFrontThick", "legsBackThick"
        };

        /// <summary>
        /// Keyed by the name given to Button; click commands look names up here, and ShopState
        /// expects the keys skinBuy, spotsBuy and magicBuy.
        /// </summary>
        public readonly Dictionary<string, Button> Buttons = new Dictionary<string, Button>();
        public readonly Dictionary<string, Slider> Sliders = new Dictionary<string, Slider>();
        public readonly Dictionary<string, Text> Prices = new Dictionary<string, Text>();
        public GameData Data;
        public GameObject NameMenu, CustomizationMenu, TutorialPanel;
        public InputField NameField;
        public Image MaleImage, FemaleImage;
        public Text Message;
        public Camera AvatarCamera, PreviewCamera;
        public Animator PreviewAnimator;
        public RectTransform Hud;
        public SkinnedMeshRenderer Preview, Spots, Magic, Player;

        /// <summary>Builds the scene's objects and loads them, as the engine does at start.</summary>
        public static Scene Load()
        {
            // Build only creates objects and sets fields; no Awake or Start runs until LoadScene,
            // so every reference those methods use must be set before it.
            var scene = new Scene();
            scene.Build();
            PlayerLoop.LoadScene();
            return scene;
        }

        private void Build()
        {
            // GameData comes first, so its Awake loads the save before any other component wakes.
            Data = Add<GameData>("gameData");
            Data.customiztionData = new CustomizationData
            {
                skins = Items("skin", 0, 80, 250),
                spots = Items("spots", 0, 40, 120),
                magic = Items("magic", 0, 60, 300)
            };
            Data.skillData = new SkillData();
            Data.saveData = new SaveData();
            // Before any purchase, 200 covers the 80 skin, the 40 and 120 spots and the 60 magic
            // entries, but not the 250 skin or the 300 magic.
            Data.moneyData = new MoneyData { Money = 200 };
            Data.upgradeData = new UpgradeData();
            // upgrades is a private field, so it can only be set through Serialize.
            Serialize(Data.upgradeData, "upgrades", new[] { new Upgrade { name = "economyUpgrName", CurrentUpgradeLevel = 2 } });
            Add<LocalizationService>("localization");

            var time = Add<GameTimeController>("gameTime");
            TutorialPanel = new GameObject("tutorialPanel");
            // The panel starts hidden; Tutorial shows it only when showTutorial is set.
            TutorialPanel.SetActive(false);
            var tutorial = Add<Tutorial>("tutorial");
            Serialize(tutorial, "tutorialPanel", TutorialPanel);
            Message = Add<Text>("message");
            // Alpha 0 keeps the message invisible until GUITextFadeOut writes one at full alpha.
            Message.color = new Color(1f, 1f, 1f, 0f);
            var fadeOut = Add<GUITextFadeOut>("message");
            Serialize(fadeOut, "text", Message);

            NameMenu = new GameObject("nameMenu");
            NameMenu.SetActive(false);
            AvatarCamera = Add<Camera>("avatarCamera");
            AvatarCamera.enabled = false;
            NameField = Add<InputField>("name", NameMenu);
            var male = Button("male", NameMenu);
            MaleImage = male.gameObject.AddComponent<Image>();
            var female = Button("female", NameMenu);
            FemaleImage = female.gameObject.AddComponent<Image>();
            Serialize(Add<CustomizationSexAndName>("sexAndName"), "cameraAvatar", AvatarCamera, "tutorial", tutorial,
                "time", time, "customizationMenu", NameMenu, "input", NameField, "male", male, "female", female,
                "startGame", Button("startGame", NameMenu), "textMessage", fadeOut);

            Hud = Add<RectTransform>("hud");
            var open = Button("open", Hud.gameObject);
            CustomizationMenu = new GameObject("customizationMenu");
            // Each renderer gets its own material named after its object, which Worn prints until
            // game code replaces it.
            Preview = Renderer("preview");
            PreviewAnimator = Preview.gameObject.AddComponent<Animator>();
            PreviewCamera = Add<Camera>("previewCamera");
            PreviewCamera.enabled = false;
            Spots = Renderer("previewSpots");
            Magic = Renderer("previewMagic");
            Player = Renderer("player");
            // PlayerCustomization writes the current skin texture and the blend shape weights onto
            // this renderer, which State prints as in-game.
            var playerCustomization = Player.gameObject.AddComponent<PlayerCustomization>();
            Serialize(playerCustomization, "playerSMR", Player);

            var spots = Shop<CustomizationSpotsController>("spots");
            Serialize(spots, "spotsTransform", Spots.gameObject.transform, "magicRenderer", Spots);
            var magic = Shop<CustomizationMagicController>("magic");
            Serialize(magic, "magicRenderer", Magic);
            var reward = Add<RewardVideoButton>("rewardVideo");
            Serialize(reward, "button", Button("reward", CustomizationMenu));

            // The skin shop is wired by hand, not through Shop, because its controller takes more
            // fields; its price Text is stored under skin so ShopState finds it beside the skinBuy
            // button.
            Prices["skin"] = Add<Text>("skinPrice", CustomizationMenu);
            Serialize(Add<CustomizationSkinController>("skins"), "customizationRect", Hud, "imageCamera", PreviewCamera,
                "customizationCharAnimator", PreviewAnimator, "playerModelTransform", Preview.gameObject.transform,
                "customizationButton", open, "customizationMenu", CustomizationMenu,
                "customizationElement", Button("close", CustomizationMenu),
                "rightButtonChangeSkin", Button("skinRight", CustomizationMenu),
                "leftButtonChangeSkin", Button("skinLeft", CustomizationMenu),
                "buySkinButton", Button("skinBuy", CustomizationMenu), "priceText", Prices["skin"],
                "gameTime", time, "magicDress", magic, "spotDress", spots, "reward", reward,
                "playerCustomization", playerCustomization);

            var phenotype = Add<CustomizationPhenotype>("phenotype");
            Serialize(phenotype, "customizationSMR", Preview);
            // Each slider runs from 0, its default minimum, to 100 and goes into the phenotype
            // controller's field of the same name plus Slider, for example eyesSlider.
            foreach (var name in SliderNames)
            {
                Sliders[name] = Add<Slider>(name, CustomizationMenu);
                Sliders[name].maxValue = 100f;
                Serialize(phenotype, name + "Slider", Sliders[name]);
            }
        }

        /// <summary>
        /// Runs one command and returns the state after it, or why it could not run. A value that
        /// is not a number throws a FormatException.
        /// </summary>
        public string Run(string command)
        {
            // Empty entries are dropped, so repeated spaces don't shift the words: "slide eyes 40"
            // gives slide, eyes and 40.
            string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string name = words.Length > 1 ? words[1] : string.Empty;
            if (words[0] == "wait")
            {
                // Seconds become frames of 0.02: wait 1 runs 50 frames, and wait 0.01 runs none,
                // since 0.5 rounds to the even 0.
                for (int frame = 0; frame < Math.Round(Number(name) / PlayerLoop.FrameTime); frame++) PlayerLoop.Frame();
                return State();
            }

            // type always targets the name field; an unknown verb, or a name not found for click
            // or slide, leaves control null.
            Selectable control = words[0] == "type" ? NameField
                : words[0] == "click" ? Buttons.GetValueOrDefault(name)
                : words[0] == "slide" ? Sliders.GetValueOrDefault(name) : null;
            if (control == null) return "unknown command or name: " + command;
            // A control that is not interactable is refused before anything runs, for example a
            // buy button the player lacks the money for.
            if (!control.IsInteractable()) return control.gameObject.name + " can't be used now";

            if (control is Button button) button.onClick.Invoke();
            else if (control is Slider slider) slider.value = Number(words.Length > 2 ? words[2] : string.Empty);
            else NameField.text = string.Join(" ", words.Skip(1));
            return State();
        }

        public string State()
        {
            var data = Data.customiztionData;
            var player = Data.skillData.GetPlayerStats();
            var phenotype = data.phenotype;
            return string.Join(Environment.NewLine,
                $"time scale {Time.timeScale} | name menu {Shown(NameMenu)} | customization menu {Shown(CustomizationMenu)}, preview camera {(PreviewCamera.enabled ? "on" : "off")}, animator {PreviewAnimator.updateMode} | hud scale {Hud.localScale.x:0.00} | tutorial {Shown(TutorialPanel)}",
                $"message \"{Message.text}\" alpha {Message.color.a:0.00} | player \"{player.Name}\" {player.gender}, buttons male {MaleImage.color.a:0.0} female {FemaleImage.color.a:0.0} | money {Data.moneyData.Money}",
                $"skin: preview {Preview.material.GetTexture("_MainTex")?.name}, {ShopState("skin", data.skins, data.skinCurrentIndex)} | in-game {Player.material.GetTexture("_MainTex")?.name}",
                $"spots: preview {Worn(Spots)}, {ShopState("spots", data.spots, data.spotCurrentIndex)}",
                $"magic: preview {Worn(Magic)}, {ShopState("magic", data.magic, data.magicCurrentIndex)}",
                "phenotype: " + string.Join(" ", SliderNames.Select(name => $"{name} {typeof(CustomizationData.Phenotype).GetField(name).GetValue(phenotype)}")),
                "blend shapes: preview " + Weights(Preview) + " | in-game " + Weights(Player));
        }

        private string ShopState(string shop, CustomizationItem[] items, int currentIndex)
        {
            var buy = Buttons[shop + "Buy"];
            // The buy button is hidden for a bought entry; otherwise its interactable flag shows
            // whether the money suffices.
            string buyState = !buy.gameObject.activeSelf ? "hidden" : buy.interactable ? "pressable" : "not pressable";
            // Bought shows one mark per entry, for example [x - -] when only the first is owned.
            return $"price {Prices[shop].text}, buy {buyState}, bought [{string.Join(" ", items.Select(item => item.bought ? "x" : "-"))}], current {currentIndex}";
        }

        private static string Shown(GameObject gameObject)
        {
            return gameObject.activeSelf ? "shown" : "hidden";
        }

        private static string Worn(SkinnedMeshRenderer renderer)
        {
            // An inactive renderer prints none; the magic controller deactivates its renderer for
            // an entry without a material.
            return renderer.gameObject.activeSelf ? renderer.material.name : "none";
        }

        private static float Number(string text)
        {
            // Invariant culture makes 0.5 parse the same everywhere; 0,5 and an empty string throw
            // FormatException.
            return float.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static string Weights(SkinnedMeshRenderer renderer)
        {
            return string.Join(" ", Enumerable.Range(0, SliderNames.Length).Select(index => renderer.GetBlendShapeWeight(index)));
        }

        /// <summary>
        /// Items("magic", 0, 60, 300) gives three entries priced 0, 60 and 300, with materials
        /// null, magic1 and magic2; skins get the textures skin0, skin1 and skin2.
        /// </summary>
        private static CustomizationItem[] Items(string kind, params int[] prices)
        {
            // Blank placeholders named after their entries; entry 0 of spots and magic is "none".
            return prices.Select((price, index) => new CustomizationItem
            {
                price = price,
                playerSkin = kind == "skin" ? new Texture { name = kind + index } : null,
                material = kind != "skin" && index > 0 ? new Material { name = kind + index } : null
            }).ToArray();
        }

        /// <summary>
        /// The right, left and buy buttons, named shop plus Right, Left and Buy, go into private
        /// fields of CustomizationDressController, which Serialize reaches by walking base types.
        /// </summary>
        private T Shop<T>(string shop) where T : CustomizationDressController, new()
        {
            Prices[shop] = Add<Text>(shop + "Price", CustomizationMenu);
            var controller = Add<T>(shop);
            Serialize(controller, "rightButtonChangeDress", Button(shop + "Right", CustomizationMenu),
                "leftButtonChangeDress", Button(shop + "Left", CustomizationMenu),
                "buyDressButton", Button(shop + "Buy", CustomizationMenu), "priceText", Prices[shop]);
            return controller;
        }

        private Button Button(string name, GameObject parent)
        {
            return Buttons[name] = Add<Button>(name, parent);
        }

        private static SkinnedMeshRenderer Renderer(string name)
        {
            var renderer = Add<SkinnedMeshRenderer>(name);
            renderer.material = new Material { name = name };
            return renderer;
        }

        /// <summary>
        /// Each call makes a new GameObject, so a component meant to share an object, like a
        /// button's Image, is added with AddComponent instead.
        /// </summary>
        private static T Add<T>(string name, GameObject parent = null) where T : Component, new()
        {
            var gameObject = new GameObject(name);
            gameObject.transform.parent = parent?.transform;
            return gameObject.AddComponent<T>();
        }

        /// <summary>Sets fields, private ones of base classes too, as the engine does from the scene file.</summary>
        private static void Serialize(object target, params object[] namesAndValues)
        {
            // Arguments alternate field name and value; an odd count throws on the unpaired last
            // name.
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                var type = target.GetType();
                FieldInfo field;
                // GetField on the runtime type misses private fields declared in a base class, so
                // the search climbs BaseType; a name that no class declares runs type to null and
                // throws NullReferenceException.
                while ((field = type.GetField((string)namesAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) == null)
                    type = type.BaseType;
                field.SetValue(target, namesAndValues[i + 1]);
            }
        }
    }
}
