/*
 * Holds the player's prestige level in static state that only the constructor loads, so an
 * instance must be created before any static member is read. Gems live in the Soomla store
 * inventory rather than in the prestige record. Players buy gems while below the current level's
 * MaxGems, at that level's MaxGold coins each, and may upgrade once the cap is reached. Upgrading
 * spends GemsToUpgrade, moves to the next level, saves, and refreshes the cached level number and
 * coin cost.
 */
using System.Linq;
using UnityEngine;
using ClickerCore.Model;
using ClickerCore;

namespace ClickerCore
{
public class PrestigeController {

    // Backing fields
    private static Prestige prestige; 
    private static int currentPrestigeLevelNumber;
    private static long maxCoins;

    #region Accessible properties
    public static Prestige Prestige { get { return PrestigeController.prestige; } }
    public static int CurrentPrestigeLevelNumber { get { return PrestigeController.currentPrestigeLevelNumber; } }
    public PrestigeLevel CurrentPrestigeLevel { get { return GetCurrentPrestigeLevel(); } }
    public static float PrestigeMultiplier { get { return GetCurrentPrestigeLevel().Multiplier; } }
    public static float NextPrestigeMultiplier { get { return (GetNextPrestigeLevel() ?? GetCurrentPrestigeLevel()).Multiplier; } }
    public static long MaxCoins { get { return maxCoins; } }

    #endregion

    #region Constructors
    public PrestigeController()
    {
        prestige = StorageHelper.LoadPrestige();
        this.SetUpPrestige();
    }

    #endregion

    #region Methodes
    public void UpgradePrestige()
    {
        // At the last level there is no next level, so the call does nothing; it does not check
        // the gem balance itself and leaves that to CanUpgradePrestige.
        if (GetNextPrestigeLevel() == null)
            return;
        // The cost is read before the level rises, so it is the current level's GemsToUpgrade.
        this.TakeGem(GetUpgradeGemCost());
        Prestige.CurrentLevel++;
        StorageHelper.SavePrestige(PrestigeController.prestige);
        this.SetUpPrestige();
    }

    public bool CanBuyGems()
    {

        // Buying and upgrading are complementary: with MaxGems 5, a balance of 4 allows only
        // buying and a balance of 5 allows only upgrading.
        if (GetGemsBalance() >= GetCurrentPrestigeLevel().MaxGems)
            return false;

        return true;
    }

    public bool CanUpgradePrestige()
    {
        if (GetGemsBalance() < GetCurrentPrestigeLevel().MaxGems)
            return false;

        return true;
    }

    public static int GetUpgradeGemCost()
    {
        return PrestigeController.GetCurrentPrestigeLevel().GemsToUpgrade;
    }

    public long GetGemCost()
    {
        return maxCoins;
    }

    public void BuyGem()
    {
        this.GiveGem(1);
        StorageHelper.SavePrestige(PrestigeController.prestige);
    }

    public static int GetGemsBalance()
    {
        return Soomla.Store.StoreInventory.GetItemBalance(SoomlaAssets.GEM_CURRENCY_ID);
    }

    public void GiveGem(int amount)
    {
        Soomla.Store.StoreInventory.GiveItem(SoomlaAssets.GEM_CURRENCY_ID, amount);
    }

    public void TakeGem(int amount)
    {
        Soomla.Store.StoreInventory.TakeItem(SoomlaAssets.GEM_CURRENCY_ID, amount);
    }

    private static PrestigeLevel GetCurrentPrestigeLevel()
    {
        return PrestigeController.prestige.Levels.FirstOrDefault(l => l.LevelID == prestige.CurrentLevel);
    }
    public static PrestigeLevel GetNextPrestigeLevel()
    {
        int nextLevel = PrestigeController.prestige.CurrentLevel + 1;
        // This is null at the last level, where NextPrestigeMultiplier gives the current one.
        return PrestigeController.prestige.Levels.FirstOrDefault(l => l.LevelID == nextLevel);
    }

    // Helper methods
    private void SetUpPrestige()
    {
        PrestigeController.currentPrestigeLevelNumber = PrestigeController.prestige.CurrentLevel;
        maxCoins = GetCurrentPrestigeLevel().MaxGold;
    }
    #endregion
}
}
