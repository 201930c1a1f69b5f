/*
 * Checks the name menu of a first launch. It opens and pauses the game on the first frame, and it
 * stays open with a message naming what is missing until a name of at least two characters and a
 * sex are chosen. Then it resumes, saves, clears the first-launch flag and shows the tutorial, so
 * a later launch skips the menu.
 */
using Example;
using UnityEngine;
using VallaTra.Data;
using VallaTra.Skills;
using Xunit;

namespace Tests
{
    public class FirstLaunchTests : SceneTest
    {
        [Fact]
        public void StartGameWantsNameAndSexThenResumesSavesAndStartsTutorial()
        {
            var scene = Scene.Load();
            Assert.False(scene.NameMenu.activeSelf);
            // The menu is not shown at load, only after the first frame runs.
            PlayerLoop.Frame();
            Assert.True(scene.NameMenu.activeSelf);
            Assert.Equal(0f, Time.timeScale);

            Run(scene, "click startGame");
            Assert.Equal("The name needs at least 2 characters. Also choose male or female.", scene.Message.text);
            Assert.Equal(1f, scene.Message.color.a);
            Assert.True(scene.NameMenu.activeSelf);
            Assert.Equal(0f, Time.timeScale);

            // Name and sex reach the player's stats as soon as they are typed or clicked; the
            // chosen sex's image is fully opaque and the other drops to half alpha.
            Run(scene, "type Bo", "click female");
            var player = scene.Data.skillData.GetPlayerStats();
            Assert.Equal("Bo", player.Name);
            Assert.Equal(SkillData.Gender.Female, player.gender);
            Assert.Equal((0.5f, 1f), (scene.MaleImage.color.a, scene.FemaleImage.color.a));

            Run(scene, "click startGame");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(scene.NameMenu.activeSelf);
            Assert.False(scene.Data.customiztionData.firstLaunch);
            Assert.True(System.IO.File.Exists(SaveData.FilePath));
            Assert.True(scene.TutorialPanel.activeSelf);

            var nextLaunch = Scene.Load();
            PlayerLoop.Frame();
            Assert.False(nextLaunch.NameMenu.activeSelf);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void StartGameNamesEachMissingPartAlone()
        {
            var scene = Scene.Load();
            PlayerLoop.Frame();

            Run(scene, "type Bo", "click startGame");
            Assert.Equal("Choose male or female.", scene.Message.text);

            // Typing replaces the field's text, so Bo becomes B, one character short.
            Run(scene, "type B", "click male", "click startGame");
            Assert.Equal("The name needs at least 2 characters.", scene.Message.text);
            Assert.Equal(SkillData.Gender.Male, scene.Data.skillData.GetPlayerStats().gender);
            Assert.Equal((1f, 0.5f), (scene.MaleImage.color.a, scene.FemaleImage.color.a));
            Assert.True(scene.NameMenu.activeSelf);
        }
    }
}
