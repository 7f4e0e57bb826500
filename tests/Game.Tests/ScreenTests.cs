/*
 * Builds each menu screen's object tree in code after a started game, then checks what the screen
 * shows and how it reacts. The screens covered are perk install, fuse collection, gear wheel,
 * bureau slots, time-limited offer, perk pack opening and end-game score. Root makes an inactive
 * canvas named after the scene, and Widget fills a component's null public reference fields with
 * enclosing components or new children. Show activates the root, shows the element as an overlay
 * through UICanvasController and lets two frames pass. Data comes from services fetched through
 * ServiceLocator, and changes to game state go through State.Write.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PocketShooter;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The screens' widgets after a started game, each screen root built the way its scene holds it.</summary>
    public class ScreenTests : StartedGameTest
    {
        /// <summary>
        /// Every test starts after four frames of the started game, so the boot screens have
        /// already come up.
        /// </summary>
        public ScreenTests() { Frames(4); }

        static IGearService Gear => ServiceLocator.Get<IGearService>();
        /// <summary>
        /// ToList runs the projection once, so each widget is built exactly once even when the
        /// result is enumerated again later.
        /// </summary>
        static List<T> Many<T>(Func<T> make, int count) { return Enumerable.Range(0, count).Select(i => make()).ToList(); }
        /// <summary>
        /// Button.OnPointerClick runs the button's onClick listeners synchronously, but only when
        /// the button is active and interactable, so no event system is needed.
        /// </summary>
        static void Click(Button button) { button.OnPointerClick(new PointerEventData(null)); }

        /// <summary>
        /// SetParent with worldPositionStays false keeps the new object's local layout values. A
        /// null parent leaves the object at the scene root.
        /// </summary>
        static GameObject UI(Transform parent, string name = "ui") { var go = new GameObject(name, typeof(RectTransform)); go.transform.SetParent(parent, false); return go; }
        /// <summary>
        /// Components added to an inactive object get no Awake or OnEnable yet. This lets a test
        /// wire every field before Show turns the root on.
        /// </summary>
        static GameObject Root(string scene) { var root = UI(null, scene); root.SetActive(false); root.AddComponent<Canvas>(); return root; }
        /// <summary>
        /// Activation comes first, then the overlay show, then two frames so the newly active
        /// components get their first frame callbacks before the test reads them.
        /// </summary>
        static void Show(GameObject root, UIElement element) { root.SetActive(true); UICanvasController.ShowElement(element, true); Frames(2); }

        /// <summary>The widget on a child of the parent, with what the scene sets in its public fields: the enclosing component
        /// of the field's type, else a child of its own (count of them for a list or array).</summary>
        static T Widget<T>(Component parent, int count = 3) where T : Component { return (T)Widget(typeof(T), parent.transform, count); }

        /// <summary>
        /// Recursive builder behind the generic overload. It creates one child under the parent,
        /// then fills each null public field: single fields take an enclosing component or a new
        /// part, and lists and arrays get count new parts. The same count passes down to nested
        /// widgets.
        /// </summary>
        static Component Widget(Type type, Transform parent, int count)
        {
            var go = UI(parent);
            // A fresh UI object already carries a RectTransform, so an existing component is
            // reused rather than added again.
            var widget = go.GetComponent(type) ?? go.AddComponent(type);
            // Fields that already hold a value after the component is added are left alone; only
            // null ones are filled.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(widget) == null))
            {
                // Arrays and generic lists both implement IList. The element type comes from the
                // array, or from the first generic argument, so List<UIPerkThumb> yields
                // UIPerkThumb.
                bool many = typeof(IList).IsAssignableFrom(field.FieldType);
                Type part = field.FieldType.IsArray ? field.FieldType.GetElementType() : many ? field.FieldType.GetGenericArguments()[0] : field.FieldType;
                // Values that are neither GameObject nor Component, such as strings, are skipped
                // and stay null.
                if (part != typeof(GameObject) && !typeof(Component).IsAssignableFrom(part)) continue;
                Component enclosing = null;
                // For the game's own types only, the search walks up from the parent, never from
                // the new object itself. A field typed as a screen root therefore points at the
                // root above rather than at a copy. Engine types such as Text or Button always get
                // a new child.
                for (var t = parent; t != null && part.Namespace == "PocketShooter" && enclosing == null; t = t.parent) enclosing = t.GetComponent(part);
                // A GameObject field gets a bare UI child. Any other type gets a nested widget
                // built by these same rules under the new object.
                Func<object> make = () => part == typeof(GameObject) ? UI(go.transform) : (object)Widget(part, go.transform, count);
                // A single field prefers the enclosing component. List and array fields always get
                // fresh elements.
                if (!many) { field.SetValue(widget, enclosing ?? make()); continue; }
                // With the default count of 3, a List<UIPerkThumb> field gets a three-element
                // typed array.
                var parts = Array.CreateInstance(part, count);
                for (int i = 0; i < count; i++) parts.SetValue(make(), i);
                // The array goes to Activator as a single constructor argument, so a List<T> field
                // is built through its IEnumerable<T> constructor.
                field.SetValue(widget, field.FieldType.IsArray ? parts : Activator.CreateInstance(field.FieldType, parts));
            }
            return widget;
        }

        /// <summary>
        /// Holds the parts of the perk install screen that the tests use after ShowPerkInstall
        /// returns.
        /// </summary>
        class PerkInstall { public UIPerkInstallRoot Root; public UIPerkInstallPages Pages; public UIPerkInstallDropAreas Areas; public UIRemoveAllPerks Remove; public UIPerkThumb Slot; public List<UIPerkThumb> Thumbs; public UIPerkInstallTabs Tabs; }

        static PerkInstall ShowPerkInstall(SMGear gear)
        {
            // The gear is put in the selection context before the screen is built. The tab test
            // later checks that this same gear is still selected.
            Gear.SelectionContext.Gear = gear;
            var root = Root(Scenes.PerkInstall);
            root.AddComponent<UIDragSetup>();
            // UIDragSetup and a UIDraggingCopy with a RawImage child sit under the root, ready for
            // the drags in Drop.
            UI(UI(root.transform).AddComponent<UIDraggingCopy>().transform).AddComponent<RawImage>();
            var s = new PerkInstall { Root = root.AddComponent<UIPerkInstallRoot>(), Pages = Widget<UIPerkInstallPages>(root.transform) };
            // Nine thumbnails under the available-perks grid make one page; the paging test
            // expects nine per page.
            s.Thumbs = Many(() => Widget<UIPerkThumb>(s.Pages.GridAvailablePerks), 9);
            s.Areas = Widget<UIPerkInstallDropAreas>(root.transform);
            s.Remove = Widget<UIRemoveAllPerks>(root.transform);
            s.Slot = Widget<UIPerkThumb>(root.transform); // a slot of the gear, holding an installed perk
            s.Tabs = Widget<UIPerkInstallTabs>(root.transform);
            // Primary keeps the equipment value the component starts with; the other two tabs are
            // set explicitly.
            s.Tabs.Secondary.Equipment = EquipmentType.Secondary;
            s.Tabs.Armor.Equipment = EquipmentType.Armor;
            // Each tab object gets a Toggle; the tab test reads its state through IsOn.
            foreach (var tab in new[] { s.Tabs.Primary, s.Tabs.Secondary, s.Tabs.Armor }) tab.gameObject.AddComponent<Toggle>();
            Show(root, UIElement.PerkInstall);
            return s;
        }

        /// <summary>Drags the thumbnail past the 10 px start and lets it go over the drop area, which is open only meanwhile.</summary>
        static void Drop(UIPerkThumb thumb, UIDrop area)
        {
            // The drag is driven by calling the handlers directly. OnDrag starts it and opens the
            // drop area, OnDrop on the area hands the thumbnail over, and OnPointerUp ends the
            // drag so the area closes within a frame.
            var drag = thumb.GetComponent<UIDrag>();
            // The press is at the origin and the pointer at 40 px right, which is beyond the 10 px
            // start. pointerDrag tells the drop area which object is being dragged.
            var pointer = new PointerEventData(null) { pressPosition = Vector2.zero, position = new Vector2(40f, 0f), pointerDrag = thumb.gameObject };
            drag.OnDrag(pointer);
            Assert.True(area.gameObject.activeInHierarchy);
            area.OnDrop(pointer);
            drag.OnPointerUp(pointer);
            Frames(1);
            Assert.False(area.gameObject.activeInHierarchy);
        }

        /// <summary>
        /// Thumbnails left inactive on a page are skipped. For example, level text "0" with amount
        /// "2" becomes "rkt_reload_01:0x2".
        /// </summary>
        static IEnumerable<string> Shown(IEnumerable<UIPerkThumb> thumbs) { return thumbs.Where(t => t.gameObject.activeSelf).Select(t => t.BasePerkId + ":" + t.Level.text + "x" + t.Amount.text); }

        [Fact]
        public void PerkInstallListsTheGearsPerks_ADropOnTheGearInstallsAndOneBackRemoves_AndTheButtonsEmptyOrFillIt()
        {
            AddPerk("rkt_reload_01", 0);
            AddPerk("rkt_reload_01", 2);
            SMGear rocket = Gear.GetEquippedSecondaryWeapon();
            var screen = ShowPerkInstall(rocket);
            // The two copies at level 0 share a thumbnail; the level 2 copy needs 2 install points, the gear has 1.
            Assert.Equal(new[] { "rkt_reload_01:2x1", "rkt_reload_01:0x2" }, Shown(screen.Thumbs));
            // Three flags are packed into one sequence. The level 2 thumbnail cannot be installed,
            // the level 0 one can, and the remove-all blocker is active while the gear is empty.
            Assert.Equal(new[] { false, true, true }, screen.Thumbs.Take(2).Select(t => t.CanBeInstalled).Concat(new[] { screen.Remove.Blocker.gameObject.activeSelf }));

            // Dropping the level 0 thumbnail on the right area installs one copy. The gear then
            // reports one installed perk at level 0, and the remove button appears.
            Drop(screen.Thumbs[1], screen.Areas.DropAreaRight);
            Assert.Equal(new[] { 0 }, Gear.GetEquippedSecondaryWeapon().InstalledPerks.Select(p => p.Level));
            Assert.True(screen.Remove.RemoveButton.gameObject.activeSelf);
            // The slot thumbnail is filled by hand with the installed perk, and dropping it on the
            // left area takes the perk out again.
            screen.Slot.Add(rocket.InstalledPerks[0], false);
            Drop(screen.Slot, screen.Areas.DropAreaLeft);
            Assert.Empty(Gear.GetEquippedSecondaryWeapon().InstalledPerks);

            // AutoFill fills the gear's single install point, so exactly one perk goes in.
            // RemoveAllPerks empties the gear, and the blocker returns.
            screen.Root.AutoFill();
            Assert.Single(rocket.InstalledPerks);
            screen.Root.RemoveAllPerks();
            Assert.Empty(rocket.InstalledPerks);
            Assert.True(screen.Remove.Blocker.gameObject.activeSelf);
        }

        [Fact]
        public void PerkInstallGroupsByIdAndLevel_HidesASingleInstalledCopy_AndPagesNineThumbnailsAtATime()
        {
            // Five reptile copies at levels 0 to 4, plus five general copies, give ten listed
            // thumbnails.
            for (int level = 0; level <= 4; level++) AddPerk("smg_dmg_reptile_07", level);
            foreach (int level in new[] { 5, 4, 3, 2, 0 }) AddPerk("smg_dmg_general_01", level);
            var screen = ShowPerkInstall(Gear.GetEquippedPrimaryWeapon());

            // Rarer perks first, then higher levels; the level 1 copy installed in the gear is not listed.
            Assert.Equal(new[] { "smg_dmg_reptile_07:4x1", "smg_dmg_reptile_07:3x1", "smg_dmg_reptile_07:2x1", "smg_dmg_reptile_07:1x1", "smg_dmg_reptile_07:0x1",
                "smg_dmg_general_01:5x1", "smg_dmg_general_01:4x1", "smg_dmg_general_01:3x1", "smg_dmg_general_01:2x1" }, Shown(screen.Thumbs));
            // Ten thumbnails at nine per page make two pages. The general level 0 copy sits alone
            // on page 2, and the next arrow hides there because it is the last page.
            Assert.Equal("1 of 2", screen.Pages.PagesText.text);
            Click(screen.Pages.NextArrow);
            Assert.Equal(new[] { "smg_dmg_general_01:0x1" }, Shown(screen.Thumbs));
            Assert.Equal("2 of 2", screen.Pages.PagesText.text);
            Assert.False(screen.Pages.NextArrow.gameObject.activeSelf);
        }

        [Fact]
        public void PerkInstallTurnsOnTheSelectedGearsTabAndKeepsThatGear()
        {
            // The spare gun is added to the inventory but not equipped. The screen opens for it,
            // turns on the primary tab, and keeps it as the selection.
            var spare = new SMWeapon(new GearItem("submachine2"));
            State.Write(() => Gear.AddGear(spare));
            var screen = ShowPerkInstall(spare);
            Assert.True(screen.Tabs.Primary.IsOn);
            Assert.Equal("submachine2", Gear.SelectionContext.Gear.ID);
        }

        [Fact]
        public void TheDropAreasRefuseWhatTheGearCannotTakeOrDoesNotHold_AndATapShowsThePerkBig()
        {
            AddPerk("rkt_reload_01", 0);
            AddPerk("rkt_reload_01", 2);
            SMGear rocket = Gear.GetEquippedSecondaryWeapon();
            var screen = ShowPerkInstall(rocket);
            // The level 2 copy needs two points against the gear's one, and the left area only
            // takes back what the gear holds. Both drops are therefore refused, and nothing is
            // installed.
            Drop(screen.Thumbs[0], screen.Areas.DropAreaRight);
            Drop(screen.Thumbs[1], screen.Areas.DropAreaLeft);
            Assert.Empty(rocket.InstalledPerks);
            // The spare copy finds the only slot taken.
            Drop(screen.Thumbs[1], screen.Areas.DropAreaRight);
            Drop(screen.Thumbs[1], screen.Areas.DropAreaRight);
            Assert.Single(rocket.InstalledPerks);

            // The big perk card's level marks stop at its last one.
            var popup = Root(Scenes.PopupBigPerk);
            // A count of 1 builds a single element for each list field of the big perk card.
            var big = Widget<UIPerkBig>(popup.transform, 1);
            popup.SetActive(true);
            var shown = new List<UIElement>();
            // Records each element the controller shows from here on, to prove the tap opens the
            // big perk popup.
            UICanvasController.Instance.OnElementShown += shown.Add;
            // SendMessage delivers OnTap to every component on the root. The gesture selects the
            // level 2 thumbnail, which is why the popup shows level "2".
            screen.Root.SendMessage("OnTap", new Gesture { Selection = screen.Thumbs[0].gameObject });
            Frames(2);
            Assert.Equal(new[] { UIElement.PopupBigPerk }, shown);
            Assert.Equal(new[] { "Rocket reload", "2" }, new[] { big.TextName.text, big.UIPerkModLabel.Value.text });
        }

        /// <summary>
        /// The first perk passed becomes the selected perk, with the equipped primary as the gear.
        /// Init receives the full list before Reset and Refresh(true) build the first page.
        /// </summary>
        static UIPerkFuseThumbnailCollection ShowFuseCollection(params SMPerk[] fuse)
        {
            Gear.SelectionContext.Gear = Gear.GetEquippedPrimaryWeapon();
            Gear.SelectionContext.Perk = fuse[0];
            var root = Root(Scenes.PerkFusion);
            // Nine thumbnails, tab buttons and navigator parts make one page of nine.
            var c = Widget<UIPerkFuseThumbnailCollection>(root.transform, 9);
            Show(root, UIElement.PerkFusion);
            c.Init(fuse.ToList());
            c.Reset();
            c.Refresh(true);
            return c;
        }

        /// <summary>
        /// Formats each active thumbnail as the first perk's id followed by its amount, for example
        /// "armor_health_01x2".
        /// </summary>
        static IEnumerable<string> Shown(UIPerkFuseThumbnailCollection c) { return c.Thumbnails.Where(t => t.gameObject.activeSelf).Select(t => t.Perks[0].ID + "x" + t.Amount.text); }

        [Fact]
        public void TheFuseCollectionPagesThePerksByTab_AndTheCostIsTheFusionCost()
        {
            var target = AddPerk("smg_dmg_reptile_07", 0);
            // Eight copies get XP from 10 to 80 in steps of 10 through the third argument, so no
            // two copies share an XP value.
            var copies = Enumerable.Range(1, 8).Select(i => AddPerk("smg_dmg_reptile_07", 0, i * 10)).ToList();
            var c = ShowFuseCollection(target);

            // All: the target's nine copies (each XP a group of its own), the two armor perks, the rocket perk.
            Assert.Equal("1 of 2", c.Navigator.PagesText.text);
            // Eleven thumbnails fit nine on page 1, leaving the rocket perk and the armor pair on
            // page 2.
            Click(c.Navigator.NextArrow);
            Assert.Equal(new[] { "rkt_reload_01x1", "armor_health_01x2" }, Shown(c));
            // Tab 1 narrows the list to nine thumbnails, a single page, so the next arrow is
            // hidden.
            c.HandleTabClicked(1);
            Assert.Equal(9, Shown(c).Count());
            Assert.False(c.Navigator.NextArrow.gameObject.activeSelf);
            // PreselectAllTab turns tab 0 back on and restores the two-page list.
            c.PreselectAllTab();
            Assert.True(c.TabButtons[0].isOn);
            Assert.Equal("1 of 2", c.Navigator.PagesText.text);

            // The cost widget is built under the collection. The target alone costs "0". With two
            // copies it shows GetFusionCost's amount, which is not zero.
            var cost = Widget<UIPerkFuseCost>(c);
            cost.Init(new List<SMPerk> { target });
            Assert.Equal("0", cost.Coins.text);
            cost.Init(new List<SMPerk> { target, copies[0], copies[1] });
            Assert.Equal(Gear.GetFusionCost(target, copies.Take(2).ToList()).Amount.ToString(), cost.Coins.text);
            Assert.NotEqual("0", cost.Coins.text);
        }

        [Fact]
        public void FuseGroupsComeTargetCopiesFirstThenCoresThenByRarityAndCategory_AndFusePerksHideTheirCopies()
        {
            var target = AddPerk("smg_dmg_reptile_07", 0);
            foreach (var id in new[] { "shot_critical_chance_01", "armor_reduction_droid_01", "core_shield_value_01" }) AddPerk(id, 0);
            var c = ShowFuseCollection(target);

            Assert.Equal(new[] { "smg_dmg_reptile_07x1", "core_shield_value_01x1", "armor_reduction_droid_01x1", "shot_critical_chance_01x1", "rkt_reload_01x1", "armor_health_01x2" }, Shown(c));
            // Two flags per thumbnail, duplicate mark then core mark. The target copy is marked
            // duplicate, and the core perk is marked core.
            Assert.Equal(new[] { true, false, false, true }, c.Thumbnails.Take(2).SelectMany(t => new[] { t.DuplicateMark.activeSelf, t.CoreMark.activeSelf }));
            // Adding one armor perk to the fuse list lowers the armor group from 2 to 1, since a
            // perk picked for fusion hides its own copy.
            c.Init(new List<SMPerk> { target, Gear.FindPerksInInventory(GearCategory.armor).First(p => p.ID == "armor_health_01") });
            c.Reset();
            c.Refresh();
            Assert.Equal("armor_health_01x1", Shown(c).Last());
        }

        [Fact]
        public void TheGearWheelListsTheOwnedPrimariesByGearScore()
        {
            // Two more primaries are added, giving three owned primaries for the wheel.
            State.Write(() => { Gear.AddGear(new SMWeapon(new GearItem("submachine2"))); Gear.AddGear(new SMWeapon(new GearItem("shotgun1"))); });
            var root = Root(Scenes.GearEquip);
            var carousel = Widget<UIGearCarousel>(root.AddComponent<UIGearRoot>());
            // Four wheel items, each with lists of 12, such as its level marks.
            var items = Many(() => Widget<UIGearWheelItem>(carousel, 12), 4);
            var selected = new List<string>();
            // A confirmed selection is recorded with "!" appended, so the plain and confirmed
            // calls can be told apart.
            carousel.Selected += (gear, confirmed) => selected.Add(gear.ID + (confirmed ? "!" : ""));
            Show(root, UIElement.GearScreen);

            carousel.ShowInventoryCategory(EquipmentType.Primary, Gear.GetEquippedPrimaryWeapon());
            // Showing the category selects the equipped gun, and OnConfirm selects it again as
            // confirmed.
            carousel.OnConfirm();
            Assert.Equal(new[] { "submachine1", "shotgun1", "submachine2" }, items.Where(i => i.gameObject.activeSelf).Select(i => i.Gear.ID));
            Assert.Equal(new[] { "submachine1", "submachine1!" }, selected);
            // Level 1 of the 10 the gear can reach.
            Assert.Equal("1", items[0].LevelText.text);
            // Of the 12 level marks built, ten stay active, and only the first is filled at level
            // 1.
            Assert.Equal(new[] { 1f }.Concat(Enumerable.Repeat(0f, 9)), items[0].LevelIndicator.LevelMarks.Where(m => m.gameObject.activeSelf).Select(m => m.fillAmount));
        }

        [Fact]
        public void TheBureauCountsTheUnlockedSlotsDown_GemsFinishTheFirst_AndTheLockedOneOpensWithTheNextLevel()
        {
            // The slots are filled first; the two frames in Show then count against their timers.
            API.Bureau.InitializeSlots();
            var root = Root(Scenes.Bureau);
            var bureau = Widget<UIBureauMissionsRoot>(root.transform);
            // Four mission slots sit under the bureau's slots panel.
            var slots = Many(() => Widget<UIBureauMission>(bureau.SlotsPanel), 4);
            Show(root, UIElement.Bureau);

            // Two frames went by since the slots were filled; the second slot waits for the first.
            Assert.Equal(new[] { "29:59", "59:59", "29:59", "18" }, new[] { slots[0].TimeLeft.text, slots[1].TimeLeft.text, bureau.CountDownText.text, bureau.SpeedupText.text });
            // The second slot is encrypted, the third locked, and the fourth hidden.
            Assert.Equal(new[] { true, true, false }, new[] { slots[1].Encrypted.activeSelf, slots[2].Locked.activeSelf, slots[3].gameObject.activeSelf });
            // The first speed-up decrypts only the first slot. The second cannot be paid for,
            // leaving 2 gems and the InsufficientGems popup.
            bureau.OnSpeedUpClick();
            Assert.Equal(new[] { true, false }, slots.Take(2).Select(s => s.Decrypted.activeSelf));
            bureau.OnSpeedUpClick();
            Assert.Equal(2, Persistency.PePlayer.Money);
            Assert.Equal("InsufficientGems", UnityEngine.Object.FindObjectOfType<OneButtonPopup>().Definition.Title);

            // Scheduler.Update takes seconds, so this runs the scheduler thirty minutes ahead.
            ServiceLocator.Get<Scheduler>().Update(1800);
            Assert.True(slots[1].Decrypted.activeSelf && !bureau.DecryptionMarkers.activeSelf);
            Assert.Equal(Localization.TEXT_CONTRACTS_DECRYPTED, bureau.CountDownText.text);

            // The locked slot's teaser names the player level that opens it.
            var teaser = UI(null);
            // The teaser stays inactive while its unlock object is wired, then activates with the
            // ids set. Its Button is fetched after activation.
            teaser.SetActive(false);
            // The chained assignment returns the new UIUnlockGameObject, which the next two lines
            // configure.
            var unlock = teaser.AddComponent<UIUnlockShowTeaserTooltip>().UnlockGameobject = UI(null).AddComponent<UIUnlockGameObject>();
            unlock.UnlockID = UnlockId.bureau_slot_1;
            unlock.HideAfterID = UnlockId.bureau_slot_3;
            teaser.SetActive(true);
            Click(teaser.GetComponent<Button>());
            Assert.Contains(UnityEngine.Object.FindObjectsOfType(typeof(Text)).Cast<Text>(), text => text.text == "Reach player level 2 to unlock this.");
            // 100 XP reaches player level 2. Initializing again opens the third slot with a 45:00
            // timer, and the fourth stays locked.
            State.Write(() => Persistency.PePlayer.AddXp(100));
            API.Bureau.InitializeSlots();
            bureau.SwitchPanelToActiveState(true);
            Assert.Equal("45:00", slots[2].TimeLeft.text);
            Assert.True(slots[2].Encrypted.activeSelf && slots[3].Locked.activeSelf);
        }

        [Fact]
        public void TheOfferScreenShowsTheCurrentOffer_AndABuyTheStoreDoesNotPayReopensIt()
        {
            var root = Root(Scenes.TimeLimitedOffer);
            // A count of 4 gives four item rows; three are active for the bundle checked below.
            var screen = Widget<UIOfferRoot>(root.transform, 4);
            // No offer yet: the store error shows, and the screen closes before an offer came.
            Show(root, UIElement.TimeLimitedOffer);
            Assert.Equal("AppStoreInitError", UnityEngine.Object.FindObjectOfType<OneButtonPopup>().Definition.Title);
            // Closing deactivates the whole root.
            screen.HandleCloseButtonClicked();
            Assert.False(root.activeSelf);

            State.Write(() => ServiceLocator.Get<OfferService>().TryCreateNewOffer(IAPOfferTriggerType.MissionCompleted, "north_america_a0_s2"));
            // The root is still inactive from the close, and showing the element again brings up
            // its panel with the new offer.
            UICanvasController.ShowElement(UIElement.TimeLimitedOffer, true);
            Assert.True(screen.Panel.activeSelf);
            // The store stand-in gives the product no price; the reference price and the discount are the bundle's.
            Assert.Equal(new[] { "", "8.99", "50%\nOff" }, new[] { screen.Price.text, screen.ReferencePrice.text, screen.Discount.text });
            Assert.StartsWith("47:59:", screen.TimeLeft.text);
            Assert.Equal(new[] { "500 Gems", "1 Shotgun blueprint", "10 Alloy" }, screen.ConsumablesOffer.ItemRows.Where(r => r.gameObject.activeSelf).Select(r => r.text));

            // The store does not pay, so gems stay at 20 and the offer stays active. The loading
            // indicator goes off again after two frames.
            screen.HandleBuyButtonClicked();
            Frames(2);
            Assert.Equal(20, Persistency.PePlayer.Money);
            Assert.True(ServiceLocator.Get<OfferService>().HasActiveOffer());
            Assert.False(screen.LoadingIndicator.activeSelf);
        }

        [Fact]
        public void ThePerkPackBadgeCountsTheOwnedPacks_AndAnOpenedPerkShowsItsCategoryOnceTapped()
        {
            var open = Root(Scenes.ShopPerkPackOpen);
            // The marker is built under the badge component, which counts owned packs.
            var marker = Widget<UIQuantityMarker>(open.AddComponent<UIAvailableUnopenedPerkPack>());
            var veiled = Widget<UIVeiledPerk>(open.transform);
            // The veiled perk gets a thumbnail and a blocker as children.
            Widget<UIPerkThumb>(veiled);
            Widget<UIPerkFuseThumbnailBlocker>(veiled);
            Show(open, UIElement.ShopPerkPackOpen);
            Assert.Equal("1", marker.Quantity.text);
            // Opening the only pack takes the count to zero, and the badge hides its marker.
            var perk = API.Shop.OpenPerkPack()[0];
            Assert.False(marker.gameObject.activeSelf);

            int unveiled = 0;
            veiled.OnUnveil = () => unveiled++;
            veiled.Setup(perk);
            // Setup is called twice, yet one tap unveils once. The category text stays empty until
            // the tap.
            veiled.Setup(perk);
            Assert.Equal("", veiled.CategoryLabel.text);
            Click(veiled.UnveilButton);
            Assert.Equal(1, unveiled);
            Assert.Equal(LocalizationService.GetGearCategory(perk.PerkDefinition.Category), veiled.CategoryLabel.text);
        }

        [Fact]
        public void ThePerkPackOpenScreenOpensAPackIntoItsVeiledPerks()
        {
            var open = Root(Scenes.ShopPerkPackOpen);
            open.AddComponent<UIPerkPackOpenRoot>();
            // Three veiled perks, each holding a thumbnail. The blocker goes under the veiled
            // perk, which is the thumbnail's parent.
            var thumbs = Many(() => Widget<UIPerkThumb>(Widget<UIVeiledPerk>(open.transform)), 3);
            thumbs.ForEach(t => Widget<UIPerkFuseThumbnailBlocker>(t.transform.parent));
            // The inventory size before showing marks where the opened perks begin.
            int owned = Persistency.Inventory.Perks.Count;
            Show(open, UIElement.ShopPerkPackOpen);
            Assert.Equal(0, ServiceLocator.Get<IPerkPackService>().PerkPacksOwned);
            // Showing the screen opens the owned pack. The new inventory entries match the
            // thumbnails in order.
            Assert.Equal(Persistency.Inventory.Perks.Skip(owned).Select(p => p.Id), thumbs.Select(t => t.BasePerkId));
        }

        [Fact]
        public void TheEndGameScreenShowsTheScoreAndMedalsOfTheFinishedLevel()
        {
            var mission = Definitions.Missions.GetByID("north_america_a0_s1");
            // One finished round of the mission gives the score service values for the end-game
            // screen to show.
            Play(mission, 3, RoundEndState.Won);
            var score = ServiceLocator.Get<ScoreService>();
            ScreenManager.ShowEndGame(mission);
            Frames(1);

            // The root is built after ShowEndGame, and its components read the finished round when
            // it turns on.
            var root = Root(Scenes.EndGame);
            var display = Widget<UIEndGameScoreDisplay>(root.AddComponent<UIEndGameRoot>());
            root.SetActive(true);
            Frames(1);
            Assert.Equal(new[] { score.ScoreKill, score.ScoreHealth, score.ScoreTotal, score.ScoreTotal }.Select(v => v.ToString()),
                new[] { display.KillScore.text, display.AdditionalBonus.text, display.TotalScore.text, display.ProgressBar.Score.text });
            Assert.InRange(score.CurrentRoundMedalScore, 1, 3);
            Assert.Equal(score.CurrentRoundMedalScore, display.Medals.Count(m => m.activeSelf));
            Assert.Equal(score.CurrentRoundMedalScore, display.ProgressBar.MedalMarks.Count(m => m.activeSelf));
            // The fill is the total over the third medal's score, clamped to 0 to 1. A total of
            // 1500 against 3000 gives 0.5.
            Assert.Equal(Mathf.Clamp01(score.ScoreTotal / (float)mission.medal_3), display.ProgressBar.Bar.fillAmount);
        }
    }
}
