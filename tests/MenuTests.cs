/*
 * Drives the game's menus through Play, which types command lines at a run and returns what they
 * printed, then checks the printed screen, active objects, the save file and static hand-off
 * fields. Play.Start empties the data folder first and Play.Again reuses it, so a second run loads
 * what the first one saved. Lines wait for seconds, press keys, click scene paths, call menu
 * methods with an argument, or print the visible texts as "path: text".
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The menu, typed at the example's menu scenes.
    public class MenuTests
    {
        /// <summary>
        /// Scene path of one shop item's background; a_N counts from 1, while the stored selection
        /// counts from 0, so item 2 reads back as upgrade 1.
        /// </summary>
        static string Item(string a_Group, int a_N) { return "MenuCanvas/UpgradeCanvas/" + a_Group + "/Item Container#" + a_N + "/Background Image"; }

        [Fact]
        public void WhatOneRunBuysTheNextRunShows()
        {
            Play play = Play.Start();
            // The Stuka costs 750, so the 1000 added leaves the 250 that the save records along
            // with the owned and selected plane.
            play.Do("wait 3", "call UI_PlaneSwitcher.AddMoney 1000", "key D", "call UI_PlaneSwitcher.PlaneContinue", "quit");
            Assert.Contains("Money:250|PlaneSel:Stuka|", Play.SaveFile);
            Assert.Contains("Planes:Stuka|", Play.SaveFile);

            // Again keeps the data folder, so this run loads the save: the Stuka is still selected
            // and unlocked and the money carries over.
            string screen = Play.Again().Do("wait 3", "screen");

            Assert.Contains("MenuCanvas/PlaneCanvas/PlaneName: Stuka", screen);
            Assert.DoesNotContain("PlaneLocked", screen);
            Assert.Contains("MenuCanvas/Money: 250", screen);
        }

        [Fact]
        public void PlanesAreChosenShownPricedBoughtAndLeft()
        {
            Play play = Play.Start();
            string screen = play.Do("wait 3", "key D", "screen");
            Assert.Contains("MenuCanvas/PlaneCanvas/PlaneName: Stuka", screen);
            Assert.Contains("MenuCanvas/PlaneCanvas/PlaneType: Bomber", screen);
            // With no money the locked panel asks for the price first; once money is added it
            // offers the purchase instead.
            Assert.Contains("PlaneLocked/PriceDesc: Required Before Purchase:", screen);
            Assert.Contains("PlaneLocked/Price: 750", screen);
            Assert.NotNull(Play.Find("Stand/Stuka(Clone)"));

            // Keys and calls both step through the plane list, so key A and PreviousPlane together
            // go two planes back from the Stuka.
            screen = play.Do("call UI_PlaneSwitcher.AddMoney 1000", "key A", "call UI_PlaneSwitcher.PreviousPlane", "screen");
            Assert.Contains("PlaneName: A10 Warthog", screen);
            Assert.Contains("PlaneType: Tank Killer", screen);
            screen = play.Do("call UI_PlaneSwitcher.NextPlane", "key D", "screen");
            Assert.Contains("PlaneName: Stuka", screen);
            Assert.Contains("PriceDesc: Purchase Plane For:", screen);

            // Continue on a locked plane that can be afforded buys it (1000 − 750 = 250) instead
            // of moving on.
            screen = play.Do("call UI_PlaneSwitcher.PlaneContinue", "screen");
            Assert.Contains("MenuCanvas/Money: 250", screen);
            Assert.DoesNotContain("PlaneLocked", screen);
            // On an owned plane Continue opens the upgrades; Escape goes back and Space forward
            // again.
            Assert.Contains("Footer: Plane Upgrades", play.Do("call UI_PlaneSwitcher.PlaneContinue", "screen"));
            Assert.Contains("Footer: Plane Selection", play.Do("key Escape", "screen"));
            Assert.Contains("Footer: Plane Upgrades", play.Do("key Space", "screen"));
            // Escape from the upgrades returns to plane selection, and a second Escape quits.
            play.Do("key Escape", "key Escape");
            Assert.True(Host.HasQuit);
        }

        [Fact]
        public void TheShopSelectsBuysAndRefusesThroughItsPopups()
        {
            Play play = Play.Start();
            play.Do("wait 3", "call UI_PlaneSwitcher.AddMoney 300", "key Space");
            UI_PopupController popups = Object.FindObjectOfType<UI_PopupController>();

            // The third speed item raises the Previous popup rather than a purchase; the waits let
            // a popup finish opening before it is closed and finish closing before the next click.
            play.Do("click " + Item("Speed", 3));
            Assert.True(Play.Active("MenuCanvas/Popup/Previous"));
            play.Do("wait 0.7", "call UI_PopupController.ClosePopup", "wait 0.4");
            Assert.False(Play.Active("MenuCanvas/Popup/Previous"));

            play.Do("click " + Item("Guns", 3));
            Assert.True(Play.Active("MenuCanvas/Popup/CantAfford"));
            play.Do("wait 0.7", "call UI_PopupController.ClosePopup", "wait 0.4");

            // The confirmation scales open over time: part way at 0.3 s, exactly full size by 0.8
            // s.
            play.Do("click " + Item("Speed", 2), "wait 0.3");
            Vector3 opening = popups.m_Confirmation.transform.localScale;
            Assert.InRange(opening.x, 0.05f, 0.95f);
            play.Do("wait 0.5");
            Assert.Equal(Vector3.one, popups.m_Confirmation.transform.localScale);
            // Confirming shrinks the popup and takes the price: 300 − 150 leaves 150, and item 2
            // becomes the selected speed upgrade.
            play.Do("call UI_PopupController.RunCallback", "wait 0.2");
            Assert.InRange(popups.m_Confirmation.transform.localScale.x, 0.05f, 0.95f);
            string screen = play.Do("wait 0.3", "screen");
            Assert.False(Play.Active("MenuCanvas/Popup/Confirmation"));
            Assert.Contains("MenuCanvas/Money: 150", screen);
            Assert.True(Play.Find(Item("Speed", 2) + "/Selection").activeSelf);
            // Child 0 of an item is its selection mark, shown only on the group's selected item.
            Assert.False(Play.Find(Item("Speed", 1)).transform.GetChild(0).gameObject.activeSelf);
            Assert.Equal(1, DataManager.Instance.PlayerData.GetSelectedUpgrade(cPlayerData.eUpgradeType.Speed, "Spitfire"));

            play.Do("click " + Item("Speed", 1));
            Assert.True(Play.Find(Item("Speed", 1)).transform.GetChild(0).gameObject.activeSelf);
            Assert.False(Play.Find(Item("Speed", 2)).transform.GetChild(0).gameObject.activeSelf);
            Assert.Equal(0, DataManager.Instance.PlayerData.GetSelectedUpgrade(cPlayerData.eUpgradeType.Speed, "Spitfire"));

            // Selecting by call honours ownership: upgrade 2 was never bought, so the selection
            // stays at 0, while the bought upgrade 1 is taken.
            play.Do("call UI_PlaneSwitcher.UpgradeSpeed 2");
            Assert.Equal(0, DataManager.Instance.PlayerData.GetSelectedUpgrade(cPlayerData.eUpgradeType.Speed, "Spitfire"));
            play.Do("call UI_PlaneSwitcher.UpgradeSpeed 1");
            Assert.Equal(1, DataManager.Instance.PlayerData.GetSelectedUpgrade(cPlayerData.eUpgradeType.Speed, "Spitfire"));
        }

        [Fact]
        public void IslandsAreChosenBoughtAndPlayedWithThePlaneAndItsUpgrades()
        {
            Play play = Play.Start();
            // The 1150 pays 150 for speed upgrade 1 and leaves exactly the 1000 the second island
            // costs, so buying it brings money to 0.
            string screen = play.Do("wait 3", "call UI_PlaneSwitcher.AddMoney 1150", "key Space", "call UI_PlaneSwitcher.UpgradeSpeed 1", "key Space", "screen");
            Assert.Contains("IslandCanvas/IslandName: Coral Atoll", screen);
            Assert.DoesNotContain("IslandLocked", screen);
            Assert.NotNull(Play.Find("KiddyPool(Clone)"));
            // The island miniature moves down after it appears, so its height 0.3 s later is
            // lower.
            GameObject miniature = Play.Find("AtollMiniature(Clone)");
            float height = miniature.transform.position.y;
            play.Do("wait 0.3");
            Assert.True(miniature.transform.position.y < height);

            screen = play.Do("key D", "screen");
            Assert.Contains("IslandName: Endless Archipelago", screen);
            Assert.Contains("IslandLocked/PriceDesc: Purchase Level For:", screen);
            Assert.Contains("IslandLocked/Price: 1000", screen);
            Assert.False(Play.Active("KiddyPool(Clone)"));
            screen = play.Do("call UI_PlaneSwitcher.LevelContinue", "screen");
            Assert.Contains("MenuCanvas/Money: 0", screen);
            Assert.DoesNotContain("IslandLocked", screen);

            // Starting from the first island goes through the loading screen and hands the plane,
            // its selected upgrades and the level over in static fields.
            Assert.Contains("scene: LoadingScreen", play.Do("key A", "key Space"));
            Assert.Equal("Spitfire", GameController.m_PlayerShip);
            Assert.Equal(-3, GameController.m_PlayerSpeed);
            Assert.Equal(0, GameController.m_PlayerManu);
            Assert.Equal("MachineGun", GameController.m_PlayerGun);
            Assert.Equal("BombDoor", GameController.m_PlayerBomb);
            Assert.Equal("WaterIsland", LoadingScreen.m_LevelName);
        }

        [Fact]
        public void TheLoadingScreenWidensItsBarAndLoadsTheLevel()
        {
            // The level name is set after Fresh and before the scene starts, as the loading screen
            // reads this static field.
            Engine.Fresh();
            LoadingScreen.m_LevelName = "EndlessIsland";
            Play play = Play.Again("LoadingScreen");
            RectTransform bar = Play.Find<RectTransform>("LoadingCanvas/Bar");

            play.Do("wait 0.05");
            // After 0.05 s the bar is 360 wide, to one decimal; the next 0.05 s loads the named
            // level.
            Assert.Equal(360, bar.sizeDelta.x, 1);
            Assert.Contains("scene: EndlessIsland", play.Do("wait 0.05"));

            // An empty level name sends the loading screen back to the main menu.
            LoadingScreen.m_LevelName = string.Empty;
            Assert.Contains("scene: Mainmenuy", Play.Again("LoadingScreen").Do("wait 0.1"));
        }

        [Fact]
        public void TheMenuExtrasWork()
        {
            Play play = Play.Start();
            // The splash title shows at 1.9 s and the menu by 2.1 s, with a welcome on a first run
            // and money printed with thousands separators.
            Assert.Contains("SplashCanvas/Title: Planes", play.Do("wait 1.9", "screen"));
            string screen = play.Do("wait 0.2", "call UI_PlaneSwitcher.AddMoney 1234567", "wait 0.1", "screen");
            Assert.Contains("scene: Mainmenuy", screen);
            Assert.Contains("MenuCanvas/Welcome/Message: Welcome", screen);
            Assert.Contains("MenuCanvas/Money: 1,234,567", screen);

            // The developer screen needs a hold longer than 4.8 s; after 5.1 s it opens when the
            // hold stops.
            play.Do("call UI_PlaneSwitcher.DevStartHold", "wait 4.8");
            Assert.False(Play.Active("MenuCanvas/DevScreen"));
            play.Do("wait 0.3", "call UI_PlaneSwitcher.DevStopHold");
            Assert.True(Play.Active("MenuCanvas/DevScreen"));
            Assert.Contains("CreditsCanvas/Credits: Made by", play.Do("call UI_PlaneSwitcher.SwitchTo_Credits", "screen"));
            play.Do("quit");

            play = Play.Again();
            screen = play.Do("wait 3", "call UI_PlaneSwitcher.ShowConsole", "screen");
            Assert.DoesNotContain("Welcome", screen);
            Assert.Contains("gui: Save File Data:", screen);
            // Resetting sets money to 0 and rewrites the save, so the earlier 1234567 is gone from
            // the file.
            Assert.Contains("Money: 0", play.Do("call UI_PlaneSwitcher.ResetGame", "wait 0.1", "screen"));
            Assert.DoesNotContain("1234567", Play.SaveFile);
        }
    }
}
