/*
 * Tests for the mascot's speech, driven through the game engine with its output captured from the
 * console. Each test adds the mascot manager, dialogs and mascot components, gives the mascot a
 * building or a dialog type, advances time in 0.1 s frames, and reads back the lines it printed. A
 * spoken line passes only if it is one of the texts the dialogs controller holds for the expected
 * dialog type.
 */
using System.Linq;
using ClickerCore;
using ClickerCore.Model;
using UnityEngine;
using Xunit;

namespace ClickerCore.Tests
{
    public class MascottTests : GameTest
    {
        private readonly DialogsController dialogs;
        private readonly MascottController mascott;

        public MascottTests()
        {
            // The dialogs controller is kept so assertions can read the dialog texts the mascot
            // picks from.
            Add<MascottManager>();
            dialogs = Add<DialogsController>();
            mascott = Add<MascottController>();
        }

        private string[] Said(string output)
        {
            // Keeps only lines that start with "Mascot: ", drops that 8-character prefix and
            // trailing whitespace such as a carriage return.
            return output.Split('\n').Where(l => l.StartsWith("Mascot: ")).Select(l => l.Substring(8).TrimEnd()).ToArray();
        }

        private void AssertSaysOneLineOf(DialogType type, string output)
        {
            // Exactly one line must have been spoken, and it must be a text of the given dialog
            // type.
            Assert.Contains(Assert.Single(Said(output)), dialogs.Dialogs[type].Select(d => d.Text));
        }

        [Theory]
        [InlineData(BuildingTypes.GENERAL, false, false, GameState.PLAY, DialogType.Opponents)]
        [InlineData(BuildingTypes.GENERAL, false, false, GameState.FIGHT, DialogType.Fighting)]
        [InlineData(BuildingTypes.GENERAL, false, true, GameState.PLAY, DialogType.NotBuilded)]
        [InlineData(BuildingTypes.GENERAL, true, true, GameState.PLAY, DialogType.GeneralOpening)]
        [InlineData(BuildingTypes.SOLDIERS_RESEARCH, true, true, GameState.PLAY, DialogType.Soldiers)]
        [InlineData(BuildingTypes.GENERAL_RESEARCH, true, true, GameState.PLAY, DialogType.Gym)]
        [InlineData(BuildingTypes.ACHIEVEMENTS, true, true, GameState.PLAY, DialogType.Achievements)]
        [InlineData(BuildingTypes.BLESSED, true, true, GameState.PLAY, DialogType.Fireman)]
        [InlineData(BuildingTypes.PRESTIGE, true, true, GameState.PLAY, DialogType.Townhall)]
        [InlineData(BuildingTypes.PRESTIGE, true, true, GameState.DOUBLE_COINS, DialogType.DoubleCoins)]
        public void AfterTheOpeningTheMascotSpeaksOfTheStage(BuildingTypes buildingType, bool builded, bool destroyed, GameState state, DialogType expected)
        {
            // The stage dialog depends on state: undestroyed opponents give Opponents, or Fighting
            // during a fight; destroyed but unbuilt gives NotBuilded; built buildings give their
            // type's dialog; DOUBLE_COINS gives DoubleCoins.
            GameController.GameState = state;
            Building building = new Building(1, "Stage", 0, new Coordinates(), builded, buildingType,
                new Skill(), new Skill(), new Opponents(1, destroyed, 100));

            string output = Capture(() =>
            {
                mascott.NextStage(building);
                // 5.5 s, that is 55 frames, is long enough for the walk-in and the opening line.
                Run(5.5f);
            });

            Assert.Contains("Mascot walks in from the left", output);
            AssertSaysOneLineOf(expected, output);
        }

        [Fact]
        public void ChatterAboutABuiltHouseComesEveryEightToFifteenSeconds()
        {
            mascott.Say(StorageHelper.CreateBuildings()[0]);

            // No chatter within the first 7.5 s; one Tappers line by 15.5 s; and more within the
            // next 15 s.
            Assert.Empty(Said(Capture(() => Run(7.5f))));
            AssertSaysOneLineOf(DialogType.Tappers, Capture(() => Run(8)));
            Assert.NotEmpty(Said(Capture(() => Run(15))));
        }

        [Fact]
        public void InstaSaySpeaksAtOnceAndDropsTheOpening()
        {
            mascott.NextStage(StorageHelper.CreateBuildings()[2]);

            // InstaSay prints its line at once, and the opening queued by NextStage is not spoken
            // afterwards.
            AssertSaysOneLineOf(DialogType.Gym, Capture(() => mascott.InstaSay(DialogType.Gym)));
            Assert.Empty(Said(Capture(() => Run(5.5f))));
        }

        [Fact]
        public void RandomSoldierLoadsOneOfTheThreeSoldiers()
        {
            GameObject soldier = ResourcesHelper.RandomSoldier();

            Assert.Contains(soldier.name, new[] { "SimplePeople_RiotCop_Black", "SimplePeople_RiotCop_Brown", "SimplePeople_RiotCop_White" });
        }
    }
}
