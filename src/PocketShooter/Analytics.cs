/*
 * Builds the values that describe analytics events: funnel step names, generic event parameters,
 * and records for spending, fusion, matches, perk installs, promotions and payments. Static
 * factories turn game objects such as Currency, ShopItem and gear into flat strings and integers,
 * so callers hand a finished object to the tracking code. Spending, generic and promotion records
 * are set only in their constructors. The fusion, match, perk and payment records expose public
 * fields that callers fill in after creation. Creating any payment record queries the service
 * locator for the app store service, so that service must already be registered.
 */
using System;
using System.Collections.Generic;

namespace PocketShooter {

  /// <summary>
  /// Funnel step names: fixed constants for one-off milestones, plus builders that embed an ID so
  /// each mission, screen, story step or gear produces its own step name.
  /// </summary>
  public static class FunnelStepsConsts {
    public const string FIRST_SWIPE = "first_swipe";
    public const string FIRST_SHOT = "first_shot";
    public const string ENEMIES_KILLED = "enemies_killed";
    public const string FIRST_PERK_INSTALLED = "first_perk_installed";
    public const string FIRST_FUSION_DONE = "first_fusion_done";
    public const string FIRST_BUREAU_STARTED = "first_bureau_started";
    public const string FIRST_PACK_BOUGHT = "first_pack_bought";
    public const string FIRST_PACK_OPENED = "first_pack_opened";
    public static string GetMissionStarted(MissionDefinitionBase missionDefinition) {
      // The leading empty string makes this string concatenation whatever ID() returns; a mission
      // whose ID is "m3" yields "m3_started".
      return "" + missionDefinition.ID() + "_started";
    }
    public static string GetMissionFinished(MissionDefinitionBase missionDefinition) {
      return "" + missionDefinition.ID() + "_finished";
    }
    public static string GetScreenSeen(UIElement uiElement) {
      // The enum is concatenated by its member name, so UIElement.Bureau gives "first_Bureau".
      return "first_" + uiElement;
    }
    public static string GetStorySeen(string storyID, int storyStep) {
      // Story "intro" at step 2 gives "story_intro_2".
      return "story_" + storyID + "_" + storyStep;
    }
    public static string GetCraftStart(string gearID) {
      return "" + gearID + "_craft_start";
    }
    public static string GetCraftSpeedup(string gearID) {
      return "" + gearID + "_craft_speedup";
    }
    public static string GetCraftClaim(string gearID) {
      return "" + gearID + "_craft_claim";
    }
  }

  /// <summary>
  /// Generic event parameters; TypeAsString is computed once in the constructor from Type, and the
  /// subtypes and values default to empty strings and zeros.
  /// </summary>
  public class GenericTrackingParam {
    public GenericTrackedEventType Type { get; private set; }
    public string Subtype1 { get; private set; }
    public string Subtype2 { get; private set; }
    public int Value1 { get; private set; }
    public int Value2 { get; private set; }
    public string TypeAsString { get; private set; }
    public GenericTrackingParam(GenericTrackedEventType type, string subtype1="", string subtype2="", int value1=0, int value2=0) {
      Type = type;
      Subtype1 = subtype1;
      Subtype2 = subtype2;
      Value1 = value1;
      Value2 = value2;
      TypeAsString = GetTypeAsString(Type);
    }

    /// <summary>
    /// Any enum member without a case here falls through to "unknown_event".
    /// </summary>
    public static string GetTypeAsString(GenericTrackedEventType type) {
      switch (type) {
        case GenericTrackedEventType.gem_shop:
          return "gem_shop";
        case GenericTrackedEventType.settings:
          return "settings";
        case GenericTrackedEventType.tlo:
          return "tlo";
        case GenericTrackedEventType.network:
          return "network";
        case GenericTrackedEventType.revive:
          return "revive";
        case GenericTrackedEventType.skip:
          return "skip";
        case GenericTrackedEventType.daily_quest:
          return "daily_quest";
        case GenericTrackedEventType.celebration:
          return "celebration";
        case GenericTrackedEventType.tournament:
          return "tournament";
        default:
          return "unknown_event";
      }
    }
  }

  /// <summary>
  /// Builds spending records; each method picks the category and item ID and decides which numbers
  /// go into PurchasedAmount and Price.
  /// </summary>
  public static class SpendingActionVOFactory {
    public static TrackSpendingActionVO StartMatch(Currency cost) {
      // Tournament actions record amount 1 and price 1; only the currency type is taken from cost.
      return new TrackSpendingActionVO(Currency.TypeAsString(cost),
        TrackSpendingActionVO.CATEGORY_TOURNAMENT, "search", 1, 1);
    }

    public static TrackSpendingActionVO SkipMatch(Currency cost) {
      return new TrackSpendingActionVO(Currency.TypeAsString(cost),
        TrackSpendingActionVO.CATEGORY_TOURNAMENT, "skip", 1, 1);
    }

    public static TrackSpendingActionVO BuyStuff(ShopItem item) {
      // The blueprint lookup runs only for gear items, so every other item type reports false.
      bool hasBlueprint = false;
      if (item.Type == ShopItemType.gear) {
        hasBlueprint = ServiceLocator.Get<ICraftingService>().PlayerHasBlueprintForGear(item.Gear);
      }
      // Any item type other than blueprint lands in the gear category; a blueprint item costing 50
      // records category "blueprint", its ID, amount 1 and price 50.
      return new TrackSpendingActionVO(Currency.TypeAsString(item.Cost),
        item.Type != ShopItemType.blueprint ? TrackSpendingActionVO.CATEGORY_GEAR : TrackSpendingActionVO.CATEGORY_BLUEPRINT,
        item.ID, 1, item.Cost.Amount, hasBlueprint);
    }

    public static TrackSpendingActionVO BuySoftCurrency(Currency boughtCurrency, Currency priceInHardCurrency) {
      // The bought currency's type serves as both category and item ID; the purchased amount is
      // the soft currency received and the price is the hard currency paid.
      string tracedItemType = Currency.TypeAsString(boughtCurrency);
      return new TrackSpendingActionVO(Currency.TypeAsString(priceInHardCurrency),
        tracedItemType, tracedItemType, boughtCurrency.Amount, priceInHardCurrency.Amount);
    }

    public static TrackSpendingActionVO BuyPerkPacks(int amount, Currency cost) {
      return new TrackSpendingActionVO(Currency.TypeAsString(cost),
        TrackSpendingActionVO.CATEGORY_PACKS, "pack", amount, cost.Amount);
    }

    public static TrackSpendingActionVO OpenPerkPacks(int amount, int amountOfPerks) {
      return new TrackSpendingActionVO("perkPacks", TrackSpendingActionVO.CATEGORY_PERKS,
        "perks", amountOfPerks, amount);
    }
    public static TrackSpendingActionVO StartCrafting(string id, Currency cost) {
      return new TrackSpendingActionVO(Currency.TypeAsString(cost),
         TrackSpendingActionVO.CATEGORY_GEAR, id, 1, cost.Amount, true);
    }

    /// <summary>
    /// Here PurchasedAmount carries the seconds left on the craft timer rather than an item count.
    /// </summary>
    public static TrackSpendingActionVO SpeedupCrafting(string id, Currency cost, int secondsRemaining) {
      return new TrackSpendingActionVO(Currency.TypeAsString(cost),
         TrackSpendingActionVO.CATEGORY_SPEEDUP, id, secondsRemaining, cost.Amount, true);
    }
    public static TrackSpendingActionVO SpeedupBureau(Currency cost, int secondsRemaining) {
      return new TrackSpendingActionVO(Currency.TypeAsString(cost),
         TrackSpendingActionVO.CATEGORY_SPEEDUP, "bureau", secondsRemaining, cost.Amount);
    }

    /// <summary>
    /// isRaid takes precedence over isBureau: both true yields "raid_life", both false yields
    /// "story_life".
    /// </summary>
    public static TrackSpendingActionVO Revive(bool isRaid, bool isBureau, Currency cost) {
      return new TrackSpendingActionVO(Currency.TypeAsString(cost),
        TrackSpendingActionVO.CATEGORY_LIFE,
        isRaid ? "raid_life" : isBureau ? "bureau_life" : "story_life", 1, cost.Amount);
    }

    public static TrackSpendingActionVO StartRaid(Currency cost, string id) {
      return new TrackSpendingActionVO(Currency.TypeAsString(cost),
        TrackSpendingActionVO.CATEGORY_RAID, id, 1, cost.Amount);
    }

    /// <summary>
    /// The base perk's tracked ID becomes the item ID as its decimal text.
    /// </summary>
    public static TrackSpendingActionVO Fusion(Currency cost, int basePerkTrackedID) {
      return new TrackSpendingActionVO(Currency.TypeAsString(cost),
        TrackSpendingActionVO.CATEGORY_FUSION,
         basePerkTrackedID.ToString(), 1, cost.Amount);
    }
  }

  public class TrackSpendingActionVO {
    public static string CATEGORY_GEAR = "gear";
    public static string CATEGORY_BLUEPRINT = "blueprint";
    public static string CATEGORY_PERKS = "perks";
    public static string CATEGORY_PACKS = "packs";
    public static string CATEGORY_RAID = "raid";
    public static string CATEGORY_LIFE = "life";
    public static string CATEGORY_FUSION = "fusion";
    public static string CATEGORY_SPEEDUP = "speedup";
    public static string CATEGORY_TOURNAMENT = "tournament";
    public string TypeOfCurrencyAsString { get; private set; }
    public string ItemCategory { get; private set; }
    public string ItemID {get; private set; }
    public int PurchasedAmount { get; private set; }
    public int Price { get; private set; }
    /// <summary>
    /// Stays false unless a factory passes true, as the crafting paths and gear purchases with an
    /// owned blueprint do.
    /// </summary>
    public bool BlueprintAlreadyOwned { get; private set; }

    public TrackSpendingActionVO(string currencyType, string itemCategory, string itemID,
      int boughtAmount, int price, bool bpOwned = false) {
      TypeOfCurrencyAsString = currencyType;
      ItemCategory = itemCategory;
      ItemID = itemID;
      PurchasedAmount = boughtAmount;
      Price = price;
      BlueprintAlreadyOwned = bpOwned;
    }
  }

  /// <summary>
  /// Mutable fusion record filled in by the caller; ConsumedPerks is not created here and stays
  /// null until assigned.
  /// </summary>
  public class TrackFusionVO {
    public int BasePerkId;
    public Currency Cost;
    public int BeforeFusionLevel;
    public int BeforeFusionXp;
    public int AfterFusionLevel;
    public int AfterFusionXp;
    public Dictionary<string, TrackFusionPerkInfoVO> ConsumedPerks;
  }

  public class TrackFusionPerkInfoVO {
    public int Level;
    public int Amount;
    public int TrackedID;

    public TrackFusionPerkInfoVO(int level, int amount, int trackedID) {
      Level = level;
      Amount = amount;
      TrackedID = trackedID;
    }
  }

  /// <summary>
  /// Neither constructor sets PlayerName, and the single-argument one leaves timing and opponent
  /// fields at zero.
  /// </summary>
  public class TrackMatchVO {
    public MatchEventType Type;
    public int TimeTobeat;
    public string PlayerName;
    public int OpponentDivisionPoints;
    public int OpponentID;
    public int EnemyLevel;

    public TrackMatchVO(MatchEventType type, int timeTobeat, int opponentDivisionPoints, int opponentID, int enemyLevel) {
      Type = type;
      TimeTobeat = timeTobeat;
      OpponentDivisionPoints = opponentDivisionPoints;
      OpponentID = opponentID;
      EnemyLevel = enemyLevel; 
    }

    public TrackMatchVO(MatchEventType type) {
      Type = type;
    }
  }

  public class TrackPerkInstallVO {
    public TrackPerkInstallActionEnum ActionEnum;
    public EquipmentType EquipmentType;
    public string GearID;
    public int GearLevel;
    public int InstallCapacityUsed;
    public int PerkID;
    public int PerkLevel;
    public int SlotsFree;
    /// <summary>
    /// Copies gear state only; ActionEnum, PerkID and PerkLevel keep their defaults for the caller
    /// to set.
    /// </summary>
    public static TrackPerkInstallVO GetVOForGear(SMGear gear) {
      TrackPerkInstallVO vo = new TrackPerkInstallVO();
      vo.GearID = gear.ID;
      vo.GearLevel = gear.Level;
      vo.EquipmentType = gear.EquipmentType;
      // Capacity used is the level minus the points still available, so a level 5 gear with 2
      // points left reports 3.
      vo.InstallCapacityUsed = gear.Level - gear.AvailableInstallPoints;
      vo.SlotsFree = gear.AvailableSlots;
      return vo;
    }
  }

  public class TrackPromotionVO {
    public readonly string Status;
    public readonly int OldDivision;
    public readonly string OldLeague;
    public readonly string UserName;

    public TrackPromotionVO(SMDivisionChange divChange, string userName) {
      // Any state other than Promotion is reported as "demote".
      Status = divChange.State == DivisionState.Promotion ? "promote" : "demote";
      var currentDiv = divChange.DivisionDefinition;
      TournamentDivisionDefinition oldDivDef;
      // After a demotion the old division is the one after the current definition; otherwise it is
      // the one before it.
      if (divChange.State == DivisionState.Demotion) {
        var nextDiv = Definitions.TournamentDivisions.GetNextDivision(currentDiv);
        nextDiv.TryGetValue(out oldDivDef);
      }
      else {
        var prevDiv = Definitions.TournamentDivisions.GetPreviousDivision(currentDiv);
        prevDiv.TryGetValue(out oldDivDef);
      }
      
      // When no neighbouring division is found, fallback values are recorded and an error is
      // logged instead of throwing.
      if (oldDivDef != null) {
        OldDivision = oldDivDef.DivisionName.Length;
        OldLeague = oldDivDef.LeagueName;
      }
      else {
        OldDivision = 0;
        OldLeague = "unknown";
        PSDebug.LogError ("Couldn't find old division for promoted/demoted player");
      }

      UserName = userName;
    }
  }


  public class TrackPaymentActionVO {
    public TrackPaymentStepEnum Step;
    public string ErrorCode;
    public string ErrorMessage;
    public string OrderId;
    public string FurtherInfo;
    public string Item;
    public string BundleId;
    /// <summary>
    /// This initializer runs on every construction, so each factory below needs IAppStoreService
    /// registered in the service locator.
    /// </summary>
    public PaymentSource Source = ServiceLocator.Get<IAppStoreService>().Source;
  }

  public static class TrackPaymentActionVOFactory {
    public static TrackPaymentActionVO OpenShop() {
      // Only Source is set; Step keeps its enum default and every string field stays null.
      return new TrackPaymentActionVO();
    }

    /// <summary>
    /// Each step factory sets Step and fixes Item to "gem", filling only the order, error and
    /// bundle fields that apply to that step.
    /// </summary>
    public static TrackPaymentActionVO ProductSelected(string shortBundleId) {
      var step = new TrackPaymentActionVO();
      step.Step = TrackPaymentStepEnum.product_selected;
      step.Item = "gem";
      step.BundleId = shortBundleId;
      return step;
    }

    public static TrackPaymentActionVO ProductBuyConfirmed(string orderId, string shortBundleId) {
      var step = new TrackPaymentActionVO();
      step.Step = TrackPaymentStepEnum.product_buy_confirmed;
      step.OrderId = orderId;
      step.Item = "gem";
      step.BundleId = shortBundleId;
      return step;
    }

    public static TrackPaymentActionVO ProductBuyCancelled(string error, string shortBundleId) {
      var step = new TrackPaymentActionVO();
      step.Step = TrackPaymentStepEnum.product_buy_cancelled;
      step.ErrorCode = error;
      step.Item = "gem";
      step.BundleId = shortBundleId;
      return step;
    }

    public static TrackPaymentActionVO ReceiptReceived(string orderId, string shortBundleId) {
      var step = new TrackPaymentActionVO();
      step.Step = TrackPaymentStepEnum.receipt_receipt;
      step.OrderId = orderId;
      step.Item = "gem";
      step.BundleId = shortBundleId;
      return step;
    }

    public static TrackPaymentActionVO ServerValidationStarted(string orderId, string shortBundleId) {
      var step = new TrackPaymentActionVO();
      step.Step = TrackPaymentStepEnum.validation_started;
      step.OrderId = orderId;
      step.Item = "gem";
      step.BundleId = shortBundleId;
      return step;
    }

    public static TrackPaymentActionVO ServerValidationSucceeded(string orderId, string shortBundleId) {
      var step = new TrackPaymentActionVO();
      step.Step = TrackPaymentStepEnum.validation_succeeded;
      step.OrderId = orderId;
      step.Item = "gem";
      step.BundleId = shortBundleId;
      return step;
    }

    /// <summary>
    /// A failure keeps both the order ID and the error code, so the failed validation can be
    /// matched to its order.
    /// </summary>
    public static TrackPaymentActionVO ServerValidationFailed(string error, string orderId, string shortBundleId) {
      var step = new TrackPaymentActionVO();
      step.Step = TrackPaymentStepEnum.validation_failed;
      step.OrderId = orderId;
      step.Item = "gem";
      step.ErrorCode = error;
      step.BundleId = shortBundleId;
      return step;
    }

    /// <summary>
    /// Store load outcomes carry no bundle or order ID.
    /// </summary>
    public static TrackPaymentActionVO ProductsLoadSuccess() {
      var step = new TrackPaymentActionVO();
      step.Step = TrackPaymentStepEnum.store_success;
      step.Item = "gem";
      return step;
    }

    public static TrackPaymentActionVO ProductsLoadFailure() {
      var step = new TrackPaymentActionVO();
      step.Step = TrackPaymentStepEnum.store_failed;
      step.Item = "gem";
      return step;
    }
  }
}
