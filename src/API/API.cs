/*
 * Static entry points that turn player actions into game-state changes: perk fusion and
 * installation, gear equipping, shop purchases, perk packs, energy, offers, story progress and
 * tournament match fees. Most changes run inside a delegate passed to GameStateService.Write,
 * which fetches services from ServiceLocator, checks affordability before charging currency and
 * usually sends a tracking event for the result. Persistency.Inventory is the shared store that
 * perk packs, blueprints and opened perks are read from and written to. In-app purchases need a
 * fixed call order: StartInAppPurchaseTransaction stops game-state flushing, and
 * EndInAppPurchaseTransation starts it again.
 */
using System;
using System.Collections.Generic;
using PocketShooter;
using UnityEngine;
using Object = UnityEngine.Object;

namespace API
{
    public static class Gear
    {
        /// <summary>
        /// Fuses the consumed perks into basePerk and returns the result of the Write delegate. If
        /// the player can't pay the cost, it returns false before Fuse runs, so nothing changes. On
        /// success it tracks level and XP from before and after the fusion, plus the consumed perks
        /// grouped by ID and level, and charges the player last.
        /// </summary>
        public static bool TryFuse(SMPerk basePerk, List<SMPerk> consumedPerks)
        {
            return ServiceLocator.Get<GameStateService>().Write(gameState =>
                {
                    GearService service = ServiceLocator.Get<GearService>();
                    PlayerService playerService = ServiceLocator.Get<PlayerService>();
                    Currency fusionCost = service.GetFusionCost(basePerk, consumedPerks);
                    if (!playerService.CanAfford(fusionCost))
                    {
                        return false;
                    }

                    // Level and XP are read again after Fuse, so the tracking event can show the
                    // change the fusion made to basePerk.
                    int beforeFusionLevel = basePerk.Level;
                    int beforeFusionXp = basePerk.XP;
                    service.Fuse(basePerk, consumedPerks);
                    int afterFusionLevel = basePerk.Level;
                    int afterFusionXp = basePerk.XP;

                    // The key joins ID and level, so copies of one perk at different levels land
                    // in separate lists.
                    SortedDictionary<string, List<SMPerk>> perksByIdAndLevel =
                        new SortedDictionary<string, List<SMPerk>>();
                    foreach (SMPerk consumedPerk in consumedPerks)
                    {
                        string perkDescription = string.Format("{0}_level_{1}", consumedPerk.ID, consumedPerk.Level);
                        List<SMPerk> perksList;
                        if (!perksByIdAndLevel.TryGetValue(perkDescription, out perksList))
                        {
                            perksByIdAndLevel.Add(perkDescription, perksList = new List<SMPerk>());
                        }

                        perksList.Add(consumedPerk);
                    }

                    // One entry per level group; for example, two "a" at level 1 and one "a" at
                    // level 2 give an entry with level 1 and count 2 and one with level 2 and count 1.
                    Dictionary<string, TrackFusionPerkInfoVO> groupedConsumedPerks =
                        new Dictionary<string, TrackFusionPerkInfoVO>();
                    // The keys are already unique, so each list becomes one tracking entry,
                    // visited in the dictionary's sorted key order. The first perk in a list
                    // stands for the whole group, because every perk in it has the same ID and
                    // level.
                    foreach (List<SMPerk> perksList in perksByIdAndLevel.Values)
                    {
                        SMPerk consumedPerk = perksList[0];
                        string consumedPerkId = string.Format("{0}_level_{1}", consumedPerk.ID, consumedPerk.Level);
                        TrackFusionPerkInfoVO existingTrackedPerk;
                        if (!groupedConsumedPerks.TryGetValue(consumedPerkId, out existingTrackedPerk))
                        {
                            // Each entry holds the shared level, how many copies of that perk were
                            // consumed, and the tracking ID of the group's first perk.
                            groupedConsumedPerks.Add(consumedPerkId, new TrackFusionPerkInfoVO(
                                    consumedPerk.Level, perksList.Count,
                                    TrackingService.CreatePerkIDForTracking(consumedPerk)));
                        }
                    }

                    TrackFusionVO trackFusionVo = new TrackFusionVO();
                    trackFusionVo.BasePerkId = TrackingService.CreatePerkIDForTracking(basePerk);
                    trackFusionVo.Cost = fusionCost;
                    trackFusionVo.BeforeFusionLevel = beforeFusionLevel;
                    trackFusionVo.BeforeFusionXp = beforeFusionXp;
                    trackFusionVo.AfterFusionLevel = afterFusionLevel;
                    trackFusionVo.AfterFusionXp = afterFusionXp;
                    trackFusionVo.ConsumedPerks = groupedConsumedPerks;
                    TrackingService.TrackFusion(trackFusionVo);

                    // This funnel step is sent on every successful fusion. Whether only the first
                    // one counts is up to TrackingService.
                    TrackingService.TrackFunnel("first_fusion_done", FunnelTypeEnum.funnel);

                    // The charge comes after Fuse and tracking. The affordability check above has
                    // already ruled out a cost the player can't pay.
                    playerService.Charge(fusionCost);

                    return true;
                });
        }

        /// <summary>
        /// Returns without entering Write and without tracking when the gear has no install points
        /// in use.
        /// </summary>
        public static void RemoveAllPerks(SMGear gear)
        {
            if (gear.InstalledPoints == 0)
            {
                return;
            }

            ServiceLocator.Get<GameStateService>().Write(_ =>
                {
                    // The tracking record is built after the removal, so it describes the gear's
                    // emptied state.
                    ServiceLocator.Get<GearService>().RemoveAllPerks(gear);
                    TrackPerkInstallVO trackPerkInstallVo = TrackPerkInstallVO.GetVOForGear(gear);
                    TrackingService.TrackPerkInstall(TrackPerkInstallActionEnum.remove_all, trackPerkInstallVo);
                }
            );
        }

        /// <summary>
        /// Does nothing when the gear has no free install points, or when IGearService reports that
        /// no perk fits. In those cases no remove_all or autofill event is tracked either.
        /// </summary>
        public static void AutoFillPerks(SMGear gear)
        {
            if (gear.AvailableInstallPoints < 1 || !ServiceLocator.Get<IGearService>().CanInstallAnyPerkInGear(gear))
            {
                return;
            }

            ServiceLocator.Get<GameStateService>().Write(_ =>
                {
                    ServiceLocator.Get<GearService>().AutoFillPerks(gear);
                    TrackPerkInstallVO trackPerkInstallVo = TrackPerkInstallVO.GetVOForGear(gear);
                    TrackingService.TrackPerkInstall(TrackPerkInstallActionEnum.autofill, trackPerkInstallVo);
                    TrackingService.TrackFunnel("first_perk_installed", FunnelTypeEnum.funnel);
                }
            );
        }

        /// <summary>
        /// No guard here: the removal and its tracking always run. The tracking record is built
        /// from the gear after removal and then gets the removed perk's ID, with its InstallPoints
        /// as the level.
        /// </summary>
        public static void RemovePerkFromGear(SMGear gear, SMPerk perk)
        {
            ServiceLocator.Get<GameStateService>().Write(_ =>
                {
                    ServiceLocator.Get<GearService>().RemovePerkFromGear(gear, perk);
                    TrackPerkInstallVO trackPerkInstallVo = TrackPerkInstallVO.GetVOForGear(gear);
                    trackPerkInstallVo.PerkID = TrackingService.CreatePerkIDForTracking(perk);
                    trackPerkInstallVo.PerkLevel = perk.InstallPoints;
                    TrackingService.TrackPerkInstall(TrackPerkInstallActionEnum.remove, trackPerkInstallVo);
                }
            );
        }

        /// <summary>
        /// Tries to install the perk and returns whether it worked; the reason comes back through
        /// message. A C# lambda can't capture an out parameter, so the result goes through the
        /// local outMessage and is copied to message after Write returns. Tracking happens outside
        /// Write and only after a successful install.
        /// </summary>
        public static bool TryInstallPerk(SMGear gear, SMPerk perk, out PerkInstallMessage message)
        {
            // Starts as CanAdd. The lambda always overwrites it through
            // GearService.TryInstallPerk's out argument.
            PerkInstallMessage outMessage = PerkInstallMessage.CanAdd;
            bool didAddPerk = ServiceLocator.Get<GameStateService>().Write(() =>
                    ServiceLocator.Get<GearService>().TryInstallPerk(gear, perk, out outMessage)
            );
            message = outMessage;
            if (didAddPerk)
            {
                TrackPerkInstallVO trackPerkInstallVo = TrackPerkInstallVO.GetVOForGear(gear);
                trackPerkInstallVo.PerkID = TrackingService.CreatePerkIDForTracking(perk);
                trackPerkInstallVo.PerkLevel = perk.InstallPoints;
                TrackingService.TrackPerkInstall(TrackPerkInstallActionEnum.add, trackPerkInstallVo);
                TrackingService.TrackFunnel("first_perk_installed", FunnelTypeEnum.funnel);
            }

            return didAddPerk;
        }

        /// <summary>
        /// Looks up the gear by ID through IGearService, then equips it with the overload that
        /// takes an SMGear.
        /// </summary>
        public static void EquipGear(string gearID)
        {
            SMGear gear = ServiceLocator.Get<IGearService>().GetGear(gearID);
            EquipGear(gear);
        }

        public static void EquipGear(SMGear gear)
        {
            ServiceLocator.Get<GameStateService>().Write(_ => { ServiceLocator.Get<GearService>().EquipGear(gear); }
            );
        }
    }

    /// <summary>
    /// SaveSettings persists settings through ISettingsService outside any Write call. It then
    /// sends one settings event per changed flag, with the current enabled state as 1 or 0.
    /// </summary>
    public static class Settings
    {
        public static void SaveSettings(bool musicSettingChanged, bool sfxSettingChanged)
        {
            PSDebug.Log("Settings changed, saving them.");
            ServiceLocator.Get<ISettingsService>().SaveSettings();

            // The audio state is read after saving, so the event records the new setting. For
            // example, music switched off gives value 0.
            if (musicSettingChanged)
            {
                TrackingService.TrackGenericEvent(
                    new GenericTrackingParam(GenericTrackedEventType.settings, "music", string.Empty,
                        Audio.IsMusicEnabled() ? 1 : 0));
            }

            if (sfxSettingChanged)
            {
                TrackingService.TrackGenericEvent(
                    new GenericTrackingParam(GenericTrackedEventType.settings, "sfx", string.Empty,
                        Audio.AreSFXEnabled() ? 1 : 0));
            }
        }
    }

    public static class Shop
    {
        /// <summary>
        /// Starts with an empty handler, so raising it below needs no null check even when nobody
        /// has subscribed.
        /// </summary>
        public static event Action<SMGear> OnBoughtAndEquipped = gear => { };

        /// <summary>
        /// Runs its checks in order: unlock, ownership, then affordability. The first check that
        /// fails returns its result before any charge. After the charge, gear is stored, added and
        /// equipped, while a blueprint becomes one inventory item. Every Success is tracked as a
        /// spending action.
        /// </summary>
        public static BuyAndEquipResult BuyAndEquip(ShopItem wantedItem)
        {
            return ServiceLocator.Get<GameStateService>().Write(_ =>
                {
                    bool isUnlocked = ServiceLocator.Get<IUnlockService>().IsUnlockedForPlayer(wantedItem.MissionUnlock);
                    if (!isUnlocked)
                    {
                        PSDebug.Log("Item to be bought locked by player level: {0}", wantedItem);
                        return BuyAndEquipResult.Locked;
                    }

                    // OwnsItem throws for any type other than gear or blueprint, so only those two
                    // types get past this check to the switch below.
                    if (OwnsItem(wantedItem))
                    {
                        PSDebug.Log("Already owns this item: {0}", wantedItem);
                        return BuyAndEquipResult.AlreadyOwned;
                    }

                    if (!CanAfford(wantedItem))
                    {
                        PSDebug.Log("Not enough money: {0}", wantedItem);
                        return BuyAndEquipResult.CantAfford;
                    }

                    ServiceLocator.Get<PlayerService>().Charge(wantedItem.Cost);

                    switch (wantedItem.Type)
                    {
                        case ShopItemType.gear:
                            GearService gearService = ServiceLocator.Get<GearService>();
                            // The best gear the player owns in the same category is stored as
                            // "old" before the new gear is added. That way it still holds the gear
                            // that was in use before the purchase.
                            SMGear currentGear = gearService.GetBestOwnedGear(wantedItem.Gear.Category);
                            gearService.StoreGearDefinition("old", currentGear);
                            gearService.AddGear(wantedItem.Gear);
                            gearService.EquipGear(wantedItem.Gear);
                            // Subscribers are told only about gear purchases; blueprint purchases
                            // raise no event.
                            OnBoughtAndEquipped(wantedItem.Gear);
                            break;
                        case ShopItemType.blueprint:
                            Persistency.Inventory.Add(new Item(wantedItem.BlueprintHeld.id, 1));
                            break;
                    }

                    TrackingService.TrackSpendingAction(SpendingActionVOFactory.BuyStuff(wantedItem));
                    return BuyAndEquipResult.Success;
                }
            );
        }

        public enum BuyAndEquipResult
        {
            Success,
            Locked,
            AlreadyOwned,
            CantAfford,
        }

        /// <summary>
        /// Swaps hard currency for another currency. Energy goes to EnergyService, and any other
        /// currency type goes to PlayerService.PlaceCurrency. It only ever returns Success or
        /// CantAfford.
        /// </summary>
        public static BuyAndEquipResult BuySoftCurrencyForGems(Currency boughtCurrency, Currency priceInHardCurrency)
        {
            return ServiceLocator.Get<GameStateService>().Write(_ =>
                {
                    PlayerService playerService = ServiceLocator.Get<PlayerService>();
                    if (!playerService.CanAfford(priceInHardCurrency))
                    {
                        return BuyAndEquipResult.CantAfford;
                    }

                    playerService.Charge(priceInHardCurrency);
                    if (boughtCurrency.Type == CurrencyType.Energy)
                    {
                        ServiceLocator.Get<EnergyService>().PlaceEnergy(boughtCurrency.Amount);
                    }
                    else
                    {
                        playerService.PlaceCurrency(boughtCurrency);
                    }

                    TrackingService.TrackSpendingAction(
                        SpendingActionVOFactory.BuySoftCurrency(boughtCurrency, priceInHardCurrency));

                    return BuyAndEquipResult.Success;
                }
            );
        }

        /// <summary>
        /// Throws for any ShopItemType except gear and blueprint.
        /// </summary>
        public static bool OwnsItem(ShopItem item)
        {
            switch (item.Type)
            {
                case ShopItemType.gear:
                    return OwnsGear(item.Gear);
                case ShopItemType.blueprint:
                    return OwnsBlueprint(item.BlueprintHeld);
                default:
                    throw new Exception("Trying to look up shopItem of unknown.type");
            }
        }

        public static bool OwnsGear(SMGear gear)
        {
            return ServiceLocator.Get<IGearService>().OwnsGear(gear);
        }

        public static bool OwnsBlueprint(BlueprintDefinition definition)
        {
            return ServiceLocator.Get<ICraftingService>().PlayerHasBlueprint(definition);
        }

        /// <summary>
        /// Both CanAfford overloads use the IPlayerService interface for the read-only check, while
        /// the methods that charge use PlayerService.
        /// </summary>
        public static bool CanAfford(ShopItem item)
        {
            return ServiceLocator.Get<IPlayerService>().CanAfford(item.Cost);
        }

        public static bool CanAfford(Currency cost)
        {
            return ServiceLocator.Get<IPlayerService>().CanAfford(cost);
        }

        /// <summary>
        /// Starts the store purchase inside Write and returns the ICancelable from AppStoreService.
        /// The outcome arrives later through callback.
        /// </summary>
        public static ICancelable BuyGemsBundle(string bundleID,
            Action<AppStoreResponseState, IAppStoreBundle> callback)
        {
            return ServiceLocator.Get<GameStateService>().Write(() =>
                {
                    AppStoreService appStore = ServiceLocator.Get<AppStoreService>();
                    return appStore.BuyGemsBundle(bundleID, callback);
                }
            );
        }

        /// <summary>
        /// Marks the offer executed before the store purchase starts. ReopenOffer below is the
        /// matching OfferService call that reverses that mark.
        /// </summary>
        public static ICancelable BuyOfferBundle(SMAppstoreOffer offer,
            Action<AppStoreResponseState, IAppStoreBundle> callback)
        {
            return ServiceLocator.Get<GameStateService>().Write(() =>
                {
                    ServiceLocator.Get<OfferService>().MarkOfferExecuted(offer);
                    AppStoreService appStore = ServiceLocator.Get<AppStoreService>();
                    return appStore.BuyOfferBundle(offer.BundleID, callback);
                }
            );
        }

        public static void ReopenOffer(SMAppstoreOffer offer)
        {
            ServiceLocator.Get<GameStateService>().Write(() => { ServiceLocator.Get<OfferService>().ReopenOffer(offer); }
            );
        }

        /// <summary>
        /// Grants the bundle and records the transaction while flushing is stopped. Flushing stays
        /// off until EndInAppPurchaseTransation is called, so each call to this method must be
        /// paired with that one.
        /// </summary>
        public static void StartInAppPurchaseTransaction(IAppStoreBundle bundle, Alsanor.InAppPurchase.Transaction transaction)
        {
            PSDebug.Log("StartInAppPurchaseTransaction: {0} {1} {2}", transaction.transactionId, bundle.PriceText,
                bundle.ShortBundleID);

            GameStateService gameStateService = ServiceLocator.Get<GameStateService>();
            gameStateService.StopFlushing();
            gameStateService.Write(() =>
                {
                    PlayerService playerService = ServiceLocator.Get<PlayerService>();
                    playerService.PlaceBundle(bundle);

                    string transactionId = transaction.transactionId;
                    // The shortened ID only reaches the log line below; AddTransaction receives
                    // the full transactionId.
                    transactionId = transactionId.SubstringAfterLast(".");
                    playerService.AddTransaction(
                        transaction.transactionId, bundle.Price, bundle.Currency, bundle.ShortBundleID);
                    PSDebug.Log("After AddTransaction " + transactionId);
                }
            );

            PSDebug.Log("StartInAppPurchaseTransaction finished");
        }

        public static void EndInAppPurchaseTransation()
        {
            ServiceLocator.Get<GameStateService>().StartFlushing();
        }

        /// <summary>
        /// Affordability is checked before Write. When the check passes, the method returns true
        /// once the charge, the pack purchase and the tracking have run inside Write.
        /// </summary>
        public static bool BuyPerkPack(int amount, Currency cost)
        {
            if (CanAfford(cost))
            {
                ServiceLocator.Get<GameStateService>().Write(() =>
                    {
                        ServiceLocator.Get<PlayerService>().Charge(cost);
                        ServiceLocator.Get<IPerkPackService>().BuyPerkPack(amount);

                        PSDebug.Log("[PerkPack] Perk Pack Count is {0}", Persistency.Inventory.PerkPackCount);

                        TrackingService.TrackFunnel("first_pack_bought", FunnelTypeEnum.funnel);
                        TrackingService.TrackSpendingAction(SpendingActionVOFactory.BuyPerkPacks(amount, cost));
                    }
                );
                return true;
            }

            PSDebug.Log("[PerkPack] Can not afford ");

            return false;
        }


        /// <summary>
        /// Refreshes the current offer first. A new offer is only created when none is active and
        /// the trigger isn't None. The game state is flushed only when an offer comes back, and
        /// null is returned otherwise.
        /// </summary>
        public static SMAppstoreOfferTeaser CheckForOffer(IAPOfferTriggerType trigger, string arg)
        {
            SMAppstoreOfferTeaser offer = ServiceLocator.Get<GameStateService>().Write(_ =>
                {
                    OfferService offerService = ServiceLocator.Get<OfferService>();

                    SMAppstoreOfferTeaser receivedOffer = offerService.UpdateCurrentOffer();

                    if (receivedOffer == null && trigger != IAPOfferTriggerType.None)
                    {
                        receivedOffer = offerService.TryCreateNewOffer(trigger, arg);
                    }

                    return receivedOffer;
                }
            );

            if (offer != null)
            {
                ServiceLocator.Get<GameStateService>().Flush();
            }

            return offer;
        }

        /// <summary>
        /// Opens packs one at a time until PerkPackCount reaches zero. Every perk found is saved to
        /// the inventory. At the end, one spending action is tracked with the starting pack count
        /// and the total number of perks.
        /// </summary>
        public static void OpenAllPerkPacks()
        {
            ServiceLocator.Get<GameStateService>().Write(a =>
                {
                    // The count is captured before the loop runs it down to zero. For example,
                    // three packs of two perks each are tracked as 3 packs and 6 perks.
                    int numberPerkPacksOpened = Persistency.Inventory.PerkPackCount;
                    int numberOfPerksFound = 0;
                    while (Persistency.Inventory.PerkPackCount > 0)
                    {
                        // The count is lowered before each pack is opened, so the loop condition
                        // ends after the last pack.
                        Persistency.Inventory.PerkPackCount--;
                        List<Tuple<PerkDefinition, int>> definitionsAndLevel =
                            ServiceLocator.Get<IPerkPackService>().OpenPerkPack(null);
                        foreach (Tuple<PerkDefinition, int> definitionAndLevel in definitionsAndLevel)
                        {
                            CreateAndSavePerkItem(definitionAndLevel);
                            numberOfPerksFound++;
                        }
                    }

                    TrackingService.TrackSpendingAction(
                        SpendingActionVOFactory.OpenPerkPacks(numberPerkPacksOpened, numberOfPerksFound));
                }
            );
        }

        /// <summary>
        /// Opens one pack and returns its perks, which are already saved to the inventory. With
        /// zero packs it returns an empty list without tracking anything.
        /// </summary>
        public static List<PerkItem> OpenPerkPack()
        {
            return ServiceLocator.Get<GameStateService>().Write(a =>
                {
                    if (Persistency.Inventory.PerkPackCount == 0)
                    {
                        PSDebug.Log("[PerkPack] You dont have any perk packs");
                        return new List<PerkItem>();
                    }

                    Persistency.Inventory.PerkPackCount--;
                    List<Tuple<PerkDefinition, int>> definitionsAndLevel =
                        ServiceLocator.Get<IPerkPackService>().OpenPerkPack(null);
                    List<PerkItem> perkItems = new List<PerkItem>();
                    foreach (Tuple<PerkDefinition, int> tuple in definitionsAndLevel)
                    {
                        perkItems.Add(CreateAndSavePerkItem(tuple));
                    }

                    TrackingService.TrackSpendingAction(SpendingActionVOFactory.OpenPerkPacks(1, perkItems.Count));

                    PSDebug.Log("[PerkPack] Perk packs remaning : {0}", Persistency.Inventory.PerkPackCount);
                    TrackingService.TrackFunnel("first_pack_opened", FunnelTypeEnum.funnel);
                    return perkItems;
                }
            );
        }

        /// <summary>
        /// Creates an inventory perk from a definition and level pair: it builds the item from the
        /// definition's id, raises it to the given level, tracks the drop and adds it to
        /// Persistency.Inventory. The item is returned so OpenPerkPack can hand it to its caller.
        /// </summary>
        private static PerkItem CreateAndSavePerkItem(Tuple<PerkDefinition, int> definitionAndLevel)
        {
            PerkDefinition definition = definitionAndLevel.Item1;
            int level = definitionAndLevel.Item2;

            PSDebug.Log("[PerkPack] Perk found {0}, level {1}", definition.id, level);
            PerkItem perkItem = new PerkItem(definition.id);
            perkItem.LevelUpTo(level);

            TrackingService.TrackPerkDroppedFromPerkPack(perkItem);
            Persistency.Inventory.Add(perkItem);

            return perkItem;
        }

        public enum BuyEnergyResult
        {
            Success,
            CantAfford
        }

        /// <summary>
        /// Charges the bundle cost and adds NumEnergy through EnergyService. The energy is tracked
        /// as a soft-currency purchase, with a Currency of type Energy built from the bundle's
        /// amount.
        /// </summary>
        public static BuyEnergyResult BuyEnergy(SMEnergyBundle bundle)
        {
            return ServiceLocator.Get<GameStateService>().Write(_ =>
                {
                    PlayerService playerService = ServiceLocator.Get<PlayerService>();
                    EnergyService energyService = ServiceLocator.Get<EnergyService>();
                    if (playerService.CanAfford(bundle.Cost))
                    {
                        playerService.Charge(bundle.Cost);
                        energyService.PlaceEnergy(bundle.NumEnergy);

                        Currency amount = Currency.FromType(CurrencyType.Energy, bundle.NumEnergy);
                        TrackingService.TrackSpendingAction(
                            SpendingActionVOFactory.BuySoftCurrency(amount, bundle.Cost));

                        return BuyEnergyResult.Success;
                    }
                    else
                    {
                        return BuyEnergyResult.CantAfford;
                    }
                }
            );
        }
    }

    public static class Story
    {
        /// <summary>
        /// Marks the sequence seen through StoryTellingService inside Write, always passing false
        /// as the second argument.
        /// </summary>
        public static void SetSequenceSeen(StorySequenceDefinition storySequence)
        {
            ServiceLocator.Get<GameStateService>().Write(() =>
                {
                    ServiceLocator.Get<StoryTellingService>().SetSequenceSeen(storySequence, false);
                }
            );
        }
    }

    public static class Tournament
    {
        /// <summary>
        /// FindMatch and SkipMatch differ only in which TournamentService cost they charge and
        /// which spending action they track. Tracking happens only when DoMatch has charged the
        /// cost.
        /// </summary>
        public static bool FindMatch()
        {
            Currency cost = ServiceLocator.Get<TournamentService>().Cost;

            bool matchFound = DoMatch(cost);

            if (matchFound)
            {
                TrackingService.TrackSpendingAction(SpendingActionVOFactory.StartMatch(cost));
            }

            return matchFound;
        }

        public static bool SkipMatch()
        {
            Currency cost = ServiceLocator.Get<TournamentService>().CostSkip;

            bool matchFound = DoMatch(cost);

            if (matchFound)
            {
                TrackingService.TrackSpendingAction(SpendingActionVOFactory.SkipMatch(cost));
            }

            return matchFound;
        }

        /// <summary>
        /// Returns true once the cost has been charged. When the player can't afford it, it logs
        /// the cost and returns false without charging.
        /// </summary>
        private static bool DoMatch(Currency cost)
        {
            bool matchFound = ServiceLocator.Get<GameStateService>()
                                            .Write(_ =>
                                                   {
                                                       var playerService = ServiceLocator.Get<PlayerService>();

                                                       if (!playerService.CanAfford(cost))
                                                       {
                                                           PSDebug.Log("cannot afford finding a match " + cost);
                                                           return false;
                                                       }

                                                       playerService.Charge(cost);

                                                       return true;
                                                   });
            return matchFound;
        }
    }
}
