/*
 * Runs timed rewarded-ad offers and daily gifts for a merchant record that Awake loads and
 * StorageHelper saves after each change. Update watches nextAdTime; ShowAd then raises a gold
 * offer or a tap-bonus offer through static events, or retries shortly when nothing can be shown.
 * On acceptance, DisplayAd grants the reward directly to coin doubler owners, and otherwise shows
 * an incentivized ad whose listener grants it on completion. The static currentAdType and
 * currentEarnGold carry the offer to both paths. Gifts are polled against a persisted
 * NextGiftTime.
 */
using UnityEngine;
using ClickerCore.Model;
using ClickerCore;
using System;
using Heyzap;

namespace ClickerCore
{
    public class MerchantController : MonoBehaviour
    {
        #region Delegates
        public delegate void ShowEarnGoldAd(long gold);
        public delegate void ShowTapBonusAd(int increaseMultiplier);
        public delegate void GiveEarnedGold(long gold);
        public delegate void UpgradedTapBonus(int icreaseMultiplier);

        public delegate void GiveGift(long gold);
        public delegate void GiftCounter(int minutes);
        #endregion

        #region Events

        public static event ShowEarnGoldAd OnEarnGoldAd;
        public static event ShowTapBonusAd OnTapBonusAd;
        public static event GiveEarnedGold OnGiveEarnedGold;
        public static event UpgradedTapBonus OnUpgradedTapBonus;

        public static event GiveGift OnGiveGift;
        public static event GiftCounter OnGiftCounter;

        #endregion

        #region Enums
        enum AdType
        {
            Earn,
            Tap
        }
        #endregion

        #region Editor variables

        // Editable in inspector
        [SerializeField]
        string advertissmentID = "YOUR_ADVERTISEMENT_ID";

        /// <summary>
        /// Seconds between ad offers after the first day of play.
        /// </summary>
        [SerializeField]
        float adsIntervalTime = 240;

        /// <summary>
        /// Ad interval on the first day of play.
        /// </summary>
        [SerializeField]
        float adsIntervalTimeForstDay = 270;

        [SerializeField]
        float postponeAdTime = 4.5f;

        [SerializeField]
        float postponeGiftTime = 2f;
        #endregion

        #region Variables

        // Backing fields
        private float nextAdTime; 
        /// <summary>
        /// Static, like currentEarnGold, because the listener below is a field initializer and can
        /// reach only static members; it records which reward the last offer promised.
        /// </summary>
        private static AdType currentAdType;
        private static long currentEarnGold = 0;
        private static Merchant merchant;

        #endregion

        #region Properties
        public static Merchant Merchant { get { return merchant; } }
        #endregion

        #region Listeners for ads

        /// <summary>
        /// Grants the pending reward only when Heyzap reports a completed ad, then fetches the next
        /// ad so one is ready; other states grant nothing.
        /// </summary>
        HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag)
        {
            if (adState.Equals("incentivized_result_complete"))
            {
                if (currentAdType == AdType.Earn)
                    ActionOnGiveEarnedGold(currentEarnGold);
                else if (currentAdType == AdType.Tap)
                {
                    SkillHelper.Upgrade(merchant.MerchantTapBonus);
                    StorageHelper.SaveMerchant(merchant);
                    // The bonus is reported after Upgrade has raised the level, so it is the
                    // growth from the new level to the one after it.
                    ActionOnUpgradedTapBonus(CalculateTapBonusPerAd());
                }
                    

                HZIncentivizedAd.Fetch();
            }

            if (adState.Equals("incentivized_result_incomplete"))
            {
                // The user did not watch the ad. You should not credit them with the virtual currency.
            }
        };
        #endregion

        private void Awake()
        {
            MerchantController.merchant = StorageHelper.LoadMerchant();
            HZIncentivizedAd.SetDisplayListener(listener);
        }
        private void OnEnable()
        {
            SetupDelegates();
            HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        }

        private void OnDisable()
        {
            
        }

        void OnApplicationPause(bool pauseStatus)
        {
            
            if (pauseStatus == false)
            {
                StartAndRestart();
            }
        }

        /// <summary>
        /// Schedules the next ad offer and restarts the ad SDK with a fresh fetch; Start and every
        /// resume from pause call this, so each resume pushes the next offer a full interval away.
        /// </summary>
        void StartAndRestart()
        { 
            if (SoomlaStart.DaysOfPlay() > 0)
            {
                SetUpNextAdTime();
            }
            else
            {
                // Upping delay for double interval on first day
                adsIntervalTime = 2 * adsIntervalTimeForstDay;

                SetUpNextAdTime();
                adsIntervalTime = adsIntervalTimeForstDay;
            }
            
            HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
            HZIncentivizedAd.Fetch();
        }

        private void SetupDelegates()
        {
        }

        // Use this for initialization
        void Start()
        {
            StartAndRestart();
            SetUpGift();

        }

        // Update is called once per frame
        void Update()
        {
            // Time.time counts seconds since start. Once it passes nextAdTime, ShowAd moves
            // nextAdTime forward in every branch, so this fires once per due time.
            if (this.nextAdTime < Time.time) ShowAd();
        }

        public bool CanShowAd()
        {
            // Owning at least one coin doubler counts as an available ad, because DisplayAd then
            // grants rewards without showing one.
            if (Soomla.Store.StoreInventory.GetItemBalance(SoomlaAssets.COIN_DOUBLER_ID) > 0) return true;

            if (HZIncentivizedAd.IsAvailable())
            {
                return true;
            }
            else
            {
                HZIncentivizedAd.Fetch();
                return false;
            }   
        }

        public void DisplayAd()
        {
            if (Soomla.Store.StoreInventory.GetItemBalance(SoomlaAssets.COIN_DOUBLER_ID) > 0)
            {
                if (currentAdType == AdType.Earn)
                    ActionOnGiveEarnedGold(currentEarnGold);
                else if (currentAdType == AdType.Tap)
                {
                    SkillHelper.Upgrade(merchant.MerchantTapBonus);
                    StorageHelper.SaveMerchant(merchant);
                    ActionOnUpgradedTapBonus(CalculateTapBonusPerAd());
                }
            }
            else
            {
                if (HZIncentivizedAd.IsAvailable())
                {
                    HZIncentivizedAd.Show();
                }
            }
        }

        // Methodes
        public void PostponeAd()
        {
            this.nextAdTime = Time.time + postponeAdTime;
        }

        //--------START AD----------
        #region Ads
        private long CalculateGoldPerAd()
        {
            // Gold for an offer or a gift is 180 times the sum of idle income and seven times the
            // best tap; idle 10 and tap 5 give 180 × (10 + 35) = 8,100.
            return 180 * (GameController.IdlePerSecwBonus + 7 * GameController.BestGoldPerTapwBonus());
        }

        private static int CalculateTapBonusPerAd()
        {
            // Percentage growth of the tap bonus multiplier, truncated: a power multiplier of 1.1
            // at level 1 gives (1.1 − 1.0) × 100 = 10.
            return (int)(100 * (merchant.MerchantTapBonus.CalculateNextLevelMultiplierGrowth()));
        }

        private void ShowAd()
        {
            if (CanShowAd())
            {
                // Tap-bonus offers are made only below the max level, and at the cap every offer
                // is for gold.
                if (merchant.MerchantTapBonus.Level < merchant.MerchantTapBonus.MaxLevel)
                {
                    SetUpNextAdTime();
                    ShowRandomTypeAd();
                }
                else
                {
                    SetUpNextAdTime();
                    ShowEarnGold_Ad();
                }
            }
            else
            {
                PostponeAd();
            }
           
        }

        private void ShowRandomTypeAd()
        {
            float f = UnityEngine.Random.Range(0.0f, 2.0f);
            if (f < 1.0f)
            {
                ShowTapBonus_Ad();
            }
            else
            {
                ShowEarnGold_Ad();
            }
        }

        private void SetUpNextAdTime()
        {
            this.nextAdTime = Time.time + adsIntervalTime;
        }
        #endregion

        //--------START GIFT----------
        #region Gift

        private void SetUpGift()
        {
            // On the first run of a new calendar day, the counter resets and the first gift is set
            // five minutes ahead. On the same day the saved time stands, so a gift that fell due
            // while the app was closed is given on the first check.
            if (merchant.LastGiftTime.Date != DateTime.Now.Date)
            {
                merchant.LastGiftTime = DateTime.Now;
                merchant.TodayGiftCounter = 0;
                SetUpNextGift();
                StorageHelper.SaveMerchant(merchant);
            }
            CheckForGift();
            // InvokeRepeating finds the method by name, so renaming CheckForGift stops the
            // polling.
            InvokeRepeating("CheckForGift", 0f, 10f);
        }

        private void SetUpNextGift()
        {
            // The gaps grow with each gift of the day: 5 minutes before the first gift, 30 before
            // the second, and 60 for all later ones.
            if (merchant.TodayGiftCounter == 0)
                merchant.NextGiftTime = DateTime.Now.AddMinutes(5);

            else if (merchant.TodayGiftCounter == 1)
                merchant.NextGiftTime = DateTime.Now.AddMinutes(30);

            else
                merchant.NextGiftTime = DateTime.Now.AddMinutes(60);

            merchant.TodayGiftCounter++;
            StorageHelper.SaveMerchant(merchant);
        }

        private void CheckForGift()
        {
            if (merchant.NextGiftTime < DateTime.Now)
            {
                OnGiveGift(CalculateGoldPerAd());
                SetUpNextGift();
                // The minutes left are truncated after adding one, so 29.6 minutes shows as 30 and
                // anything under a minute shows as 1.
                OnGiftCounter((int)((merchant.NextGiftTime - DateTime.Now).TotalMinutes + 1));
            }
            else
                OnGiftCounter((int)((merchant.NextGiftTime - DateTime.Now).TotalMinutes + 1));
        }

        public void PostPoneGift()
        {
            // Raises one extra gift after the delay without touching the schedule or the day's
            // counter; Invoke also looks the method up by name.
            this.Invoke("GiftPostpone", postponeGiftTime);
        }

        private void GiftPostpone()
        {
            OnGiveGift(CalculateGoldPerAd());
        }
        #endregion

        #region Actions on events
        private void ShowEarnGold_Ad()
        {
            currentAdType = AdType.Earn;
            // The gold is stored so that the reward granted on completion matches the amount shown
            // in the offer, even if income changes in the meantime.
            MerchantController.currentEarnGold = CalculateGoldPerAd();
            ActionOnEarnGoldAd(MerchantController.currentEarnGold);
            
            
        }

        private void ShowTapBonus_Ad()
        {
            currentAdType = AdType.Tap;
            ActionOnTapBonusAd(CalculateTapBonusPerAd());
        }

        private void ActionOnEarnGoldAd(long gold)
        {
            OnEarnGoldAd(gold);
        }

        private void ActionOnTapBonusAd(int increaseMultiplier)
        {
            OnTapBonusAd(increaseMultiplier);
        }

        private static void ActionOnGiveEarnedGold(long gold)
        {
            OnGiveEarnedGold(gold);
        }

        private static void ActionOnUpgradedTapBonus(int increaseMultiplier)
        {
            OnUpgradedTapBonus(increaseMultiplier);
        }

        private void ActionOnGiveGift(long gold)
        {
            OnGiveGift(gold);
        }

        private void ActionOnGiftCounter(int minutes)
        {
            OnGiftCounter(minutes);
        }

        public static void UpgradeMerchantToMax()
        {
            merchant.MerchantTapBonus.Level = merchant.MerchantTapBonus.MaxLevel;
            StorageHelper.SaveMerchant(merchant);
        }
        #endregion
    }

}
