/*
 * Starts the game state in Unity's call order. Awake builds the prestige, buildings and
 * achievements controllers and loads the gold. OnEnable subscribes to the static events of the
 * merchant, the blessed building and the gold cap, and OnDisable removes exactly those handlers.
 * Start then sets the coin doubler and the bonus multipliers and has the mascot speak. The static
 * income properties combine the built general buildings' power with BonusesController's static
 * multipliers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ClickerCore.Model;

namespace ClickerCore
{
    /// <summary>
    /// The scene's start: loads prestige, buildings, achievements and gold, answers the events of
    /// the merchant, the blessing and the coin cap, and sets the bonuses and the mascot going.
    /// </summary>
    public class GameController : MonoBehaviour
    {
        /// <summary>
        /// Static, so it is shared by every GameController and readable without one.
        /// </summary>
        public static GameState GameState = GameState.PLAY;

        /// <summary>
        /// Loaded in Awake, which runs before OnEnable subscribes AddGold, so the handler never
        /// finds it null.
        /// </summary>
        private Gold gold;
        /// <summary>
        /// One instance per controller, but the multipliers it computes are static fields of
        /// BonusesController, read by the income members below.
        /// </summary>
        private BonusesController bonusesController = new BonusesController();

        /// <summary>
        /// The idle income of the built general buildings, with the idle bonus.
        /// </summary>
        public static long IdlePerSecwBonus
        {
            get
            {
                // Sum of an empty sequence is 0, so there is no income until a general building is
                // built; the cast truncates, e.g. 101 × 1.5 = 151.5 gives 151.
                return (long)(GetBuildedGeneralBuildings().Sum(b => b.Idle.CalculatePower()) * BonusesController.BonusIdleMultiplier);
            }
        }

        public static long BestGoldPerTapwBonus()
        {
            // Needs at least one built general building, since Max over an empty sequence of
            // numbers throws; the best single building's tap power is used, not the sum.
            return (long)(GetBuildedGeneralBuildings().Max(b => b.Tap.CalculatePower()) * BonusesController.BonusTapMultiplier);
        }

        // Unity Specific
        private void Awake()
        {
            // Achievements read both prestige and buildings, so they come last.
            new PrestigeController();
            new BuildingsController();
            new AchievementsController();
            gold = StorageHelper.LoadGold();
        }

        private void OnEnable()
        {
            // These are static events, so each handler stays attached to this instance until
            // OnDisable removes it; every += here has its -= there, and the two lists must change
            // together. AddGold serves both the gift and the earned gold.
            MerchantController.OnGiveGift += AddGold;
            MerchantController.OnGiveEarnedGold += AddGold;
            MerchantController.OnUpgradedTapBonus += UpgradedTapBonus;
            MerchantController.OnEarnGoldAd += OfferEarnGoldAd;
            MerchantController.OnTapBonusAd += OfferTapBonusAd;
            MerchantController.OnGiftCounter += ShowGiftCounter;
            BlessedBuildingController.OnBlessBuilding += ShowBlessedBuilding;
            Gold.OnMaxCoins += ShowMaxCoins;
        }

        private void OnDisable()
        {
            MerchantController.OnGiveGift -= AddGold;
            MerchantController.OnGiveEarnedGold -= AddGold;
            MerchantController.OnUpgradedTapBonus -= UpgradedTapBonus;
            MerchantController.OnEarnGoldAd -= OfferEarnGoldAd;
            MerchantController.OnTapBonusAd -= OfferTapBonusAd;
            MerchantController.OnGiftCounter -= ShowGiftCounter;
            BlessedBuildingController.OnBlessBuilding -= ShowBlessedBuilding;
            Gold.OnMaxCoins -= ShowMaxCoins;
        }

        private void Start()
        {
            // Runs after every Awake, so the merchant is loaded by now.
            BonusesController.coinDoublerMultiplier = Soomla.Store.StoreInventory.GetItemBalance(SoomlaAssets.COIN_DOUBLER_ID) > 0 ? 2 : 1;
            // As the tests show, ALL leaves the palace factors and the idle merchant factor as
            // they were.
            bonusesController.CalculateBonusTapMultiplier(BonusType.ALL);
            bonusesController.CalculateBonusIdleMultiplier(BonusType.ALL);

            // The game opens on the first building's stage.
            MascottController mascott = FindObjectOfType<MascottController>();
            // FindObjectOfType gives null when the scene has no MascottController; Buildings[0] is
            // the first loaded building and throws on an empty list.
            if (mascott != null)
                mascott.Say(BuildingsController.Buildings[0]);
        }

        // Listeners
        private void AddGold(long quantity)
        {
            gold.Add(quantity);
            // Saved after every addition, so each gift or payout is persisted at once.
            StorageHelper.SaveGold(gold);
            print("+" + quantity.ToShortString() + " gold, " + gold.Quantity.ToShortString() + " in all");
        }

        private void UpgradedTapBonus(int increaseMultiplier)
        {
            // Only the merchant's tap factor changes, so only that source is recalculated.
            bonusesController.CalculateBonusTapMultiplier(BonusType.MERCHANT);
            print("Tap bonus +" + increaseMultiplier + "%");
        }

        private void OfferEarnGoldAd(long quantity)
        {
            print("Watch an ad to earn " + quantity.ToShortString() + " gold?");
        }

        private void OfferTapBonusAd(int increaseMultiplier)
        {
            print("Watch an ad for a " + increaseMultiplier + "% tap bonus?");
        }

        private void ShowGiftCounter(int minutes)
        {
            print("Next gift in " + minutes + " min");
        }

        private void ShowBlessedBuilding(int buildingID)
        {
            // A building ID of -1 means no building is blessed.
            print("Blessed building: " + (buildingID == -1 ? "none" : BlessedBuildingController.GetBlessedBuildingName()));
        }

        private void ShowMaxCoins()
        {
            print("Coin cap reached: " + PrestigeController.MaxCoins.ToShortString());
        }

        // Helper methodes
        private static IEnumerable<Building> GetBuildedGeneralBuildings()
        {
            // Lazy, so it reflects the buildings' Builded flags at the time of enumeration.
            return BuildingsController.GetGeneralBuildings().Where(b => b.Builded);
        }
    }
}
