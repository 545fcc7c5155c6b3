using System;
using System.Globalization;
using System.IO;
using ClickerCore;
using Soomla.Store;
using UnityEngine;
using Xunit;

// The controllers keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClickerCore.Tests
{
    /// <summary>
    /// Each test saves into a fresh folder, with the store initialized and no live components.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected GameTest()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Application.persistentDataPath = Directory.CreateTempSubdirectory("clicker").FullName;
            SoomlaStore.Initialize(new SoomlaAssets());
            GameController.GameState = GameState.PLAY;
            // Bonus factors are static, and the palace's is left as it was by the others.
            new BuildingsController();
            BonusesController bonuses = new BonusesController();
            bonuses.CalculateBonusTapMultiplier(BonusType.PALACE);
            bonuses.CalculateBonusIdleMultiplier(BonusType.PALACE);
        }

        public void Dispose()
        {
            Engine.Clear();
            Directory.Delete(Application.persistentDataPath, true);
        }

        protected static T Add<T>() where T : MonoBehaviour, new()
        {
            return new GameObject(typeof(T).Name).AddComponent<T>();
        }

        /// <summary>
        /// The scene's game objects, in the example's order, up to the merchant and the blessing;
        /// coin doublers are given once the store has started.
        /// </summary>
        protected static MerchantController StartScene(int coinDoublers = 0)
        {
            Add<SoomlaStart>();
            StoreInventory.GiveItem(SoomlaAssets.COIN_DOUBLER_ID, coinDoublers);
            Add<GameController>();
            MerchantController merchant = Add<MerchantController>();
            Add<BlessedBuildingController>();
            Engine.Step(0.1f);
            return merchant;
        }

        protected static void Run(float seconds)
        {
            for (int frame = 0; frame < Math.Round(seconds * 10); frame++)
                Engine.Step(0.1f);
        }

        protected static string Capture(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }
    }
}
