/*
 * xUnit tests that drive the game through Game.Run command strings, then read Game.Data, widget
 * text and active flags. They pin down number formatting, table lookups, random boxes and items,
 * lab upgrades, missions, collections, offline time, boss and gold monster flow, the cheat panel,
 * popups, skills, sign-in and the object pool. Most tests call Game.New before touching state.
 * Tests that change the globals Advertisement.result or Application.internetReachability set them
 * back in a finally block, so later tests run online with finished ads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EVVONEX;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Gold arrives through the same cheat widgets a player uses. The amount must be typed before
    /// the click, because the click parses whatever the field holds, as the non-number case in
    /// Cheat_ClampsLevelsAndStopsAtANonNumber shows.
    /// </summary>
    static void GiveGold(int amount)
    {
        Game.Run("type Cheat.goldAmount " + amount);
        Game.Run("click Cheat.btnGetGold");
    }

    [Fact]
    public void NumberText_SuffixBoundariesAndRoundTrip()
    {
        // Below 1000 a value prints as a plain integer; from 1000 on it gets three decimals and a
        // letter, so 1000 is 1.000A and 1001 is 1.001A.
        Assert.Equal("999", MyUtils.DoubleToString(999));
        Assert.Equal("1.000A", MyUtils.DoubleToString(1000));
        Assert.Equal("1.001A", MyUtils.DoubleToString(1001));
        // Each letter is a further factor of 1000: A is 1e3, so F is 1e18, and 1.5e20 / 1e18
        // leaves 150.000F.
        Assert.Equal("150.000F", MyUtils.DoubleToString(1.5e20));
        // After the single letters the suffix grows to two letters, and 1e81 prints as 1.000AB.
        Assert.Equal("1.000AB", MyUtils.DoubleToString(1e81));
        // Parsing ignores case, so lower-case 1.000ab reads back as 1e81.
        Assert.Equal(1e81, MyUtils.StringToDouble("1.000ab"));
        // The round trip keeps only the three shown decimals: 12345678 prints as 12.346B and reads
        // back as 12346000.
        Assert.Equal(12346000, MyUtils.StringToDouble(MyUtils.DoubleToString(12345678)), 3);
        Assert.Equal(500, MyUtils.StringToDouble("500"));
        // A string that starts with a letter yields 0 instead of throwing.
        Assert.Equal(0, MyUtils.StringToDouble("A12"));
        Assert.Equal("999", MyUtils.IntToString(999));
        Assert.Equal("1.235B", MyUtils.IntToString(1234567));
    }

    [Fact]
    public void Tables_EveryNamedIdHasARowAndAnUnknownIdTheDefault()
    {
        BF_Table table = BF_Table.Instance;
        Assert.True(table.IsTableComplete());
        // An id with no row returns a default entry, with hasValue false or language null, rather
        // than an exception.
        Assert.False(table.GetTblLab(999).hasValue);
        Assert.Null(table.GetTblStringCommon(999).language);
        foreach (int id in new[] { 2897, 2899, 2907, 2908, 2909, 2910, 2911, 3030, 3059 })
            Assert.True(table.GetTblStringCommon(id).hasValue);
        foreach (int id in new[] { 601, 11, 12, 13, 14, 21, 22, 31, 41, 51, 52 })
            Assert.True(table.GetTblItem(id).hasValue);
        // Collection rows are keyed slot*1000+1, so slots 1 to 14 need rows 1001 through 14001.
        for (int slot = 1; slot <= 14; slot++)
            Assert.True(table.GetTblCollection(slot * 1000 + 1).hasValue);
        // Each of the eight lab chains starts at slot*1000+1 and follows nextID; the third hop
        // must give 0, so every chain is exactly three rows long.
        for (int slot = 1; slot <= 8; slot++)
            Assert.Equal(0, table.GetTblLab(table.GetTblLab(table.GetTblLab(slot * 1000 + 1).nextID).nextID).nextID);
        Assert.True(table.GetTblResource(108).hasValue);
        Assert.True(table.GetTblEnchant(1).hasValue);
    }

    [Fact]
    public void RandomBox_DrawsByWeightAndPackageGrantsEveryItem()
    {
        Game.New();
        // The collection ids a box may yield: 31 plus 3101 through 3113.
        int[] collections = new[] { 31 }.Concat(Enumerable.Range(3101, 13)).ToArray();
        Dictionary<int, int> drawn = new Dictionary<int, int>();
        for (int i = 0; i < 300; i++)
        {
            int id = ItemManager.GetRandomBoxItemID(21, 1);
            drawn[id] = drawn.GetValueOrDefault(id) + 1;
        }
        // Only items 11, 12, 13 or collection ids may appear. Counts must fall strictly from 11 to
        // 13 with 13 still drawn, and at least one collection id must show up in 300 draws.
        Assert.All(drawn.Keys, id => Assert.Contains(id, new[] { 11, 12, 13 }.Concat(collections)));
        Assert.True(drawn[11] > drawn[12] && drawn[12] > drawn[13] && drawn[13] > 0);
        Assert.Contains(drawn.Keys, id => collections.Contains(id));
        // Each entry of box 2 (weights 1, 1, 1) has its one chance.
        Assert.Equal(new[] { 11, 12, 13 }, Enumerable.Range(0, 30).Select(i => ItemManager.GetRandomBoxItemID(22, 1)).Distinct().OrderBy(id => id));

        List<int> used = new List<int>();
        EventManager.OnUsedItemID += used.Add;
        // Completing mission slot 2 grants box 21. The used list then holds the box first and the
        // two ids it produced.
        Game.Data._missionInfo[2].currentValue = Game.Data._missionInfo[2].targetValue;
        Game.Run("call Popup Show MissionPanel");
        Game.Run("click Mission2.btn");
        Assert.Equal(3, used.Count);
        Assert.Equal(21, used[0]);
        Assert.All(used.Skip(1), id => Assert.Contains(id, new[] { 11, 12, 13 }.Concat(collections)));

        // Opened, box 1 gives its last entry its full weight, 5 of 170.
        used.Clear();
        // Every open logs 21 itself, so subtracting 20000 leaves the drawn contents; 3113's share
        // times 170/5 must fall within 10% of 1.
        for (int i = 0; i < 20000; i++)
            ItemManager.ItemUse(21);
        Assert.InRange(used.Count(id => id == 3113) / (used.Count - 20000.0) * 170 / 5, 0.9, 1.1);

        used.Clear();
        // Used as an item, box 22 hands out all three entries in table order instead of drawing
        // one.
        ItemManager.ItemUse(22);
        Assert.Equal(new[] { 22, 11, 12, 13 }, used);
        Assert.True(Game.Data.gold > 0 && Game.Data._jewel > 0 && Game.Data._coin > 0);
    }

    [Fact]
    public void Items_EachTypeDoesItsOwnThing()
    {
        Game.New();
        // With effect slot 6 at 0.5, item 12 must give 15 to 30 jewels and post its notice text.
        Game.Data._EffectInfo[6].value = 0.5f;
        Game.Run("call App ItemUse 12");
        Assert.InRange(Game.Data._jewel, 15, 30);
        Assert.Equal("Jewels acquired", Game.Text("NotifyBox.text"));

        Game.Run("call App ItemUse 14");
        Assert.InRange(Game.Data.gold, 6, 12);
        // Effect slot 7 is raised to 9 before item 13, and the coins must then land between 10 and
        // 50.
        Game.Data._EffectInfo[7].value = 9;
        Game.Run("call App ItemUse 13");
        Assert.InRange(Game.Data._coin, 10, 50);
        Game.Run("wait 2");
        // Item 31 counts toward collection slot 0 and item 3105 toward slot 5, one each.
        Game.Run("call App ItemUse 31");
        Game.Run("call App ItemUse 3105");
        Assert.Equal(1, Game.Data._CollectionInfo[0].currentValue);
        Assert.Equal(1, Game.Data._CollectionInfo[5].currentValue);

        Assert.False(Game.Active("BuffManager.buff1"));
        // Each use of item 51 adds 60 seconds, so two uses leave 120. Item 52 sets the manual buff
        // to 0.3 beside the damage buff's 0.5, and both buff icons show.
        Game.Run("call App ItemUse 51");
        Game.Run("call App ItemUse 51");
        Game.Run("call App ItemUse 52");
        Assert.Equal(120, Game.Data._buffInfo[0].time);
        Assert.Equal(0.5f, Game.Data._buffInfo[(int)Buff.damage].BuffValue);
        Assert.Equal(0.3f, Game.Data._buffInfo[(int)Buff.manual].BuffValue, 5);
        Assert.True(Game.Active("BuffManager.buff1") && Game.Active("BuffManager.buff2"));

        // After item 41 and three seconds, three support-ship clicks and two collects are pending
        // on the exploration notice.
        Game.Run("call App ItemUse 41");
        Game.Run("wait 3");
        Assert.Equal(3, Game.Data._clickAmountForSupportShip);
        Assert.Equal(2, Game.Get<G2_ExplorationNotify>("ExplorationNotify")._numCollect);

        double gold = Game.Data.gold;
        // UseGetGold adds exactly its amount; UseGetCash leaves gold unchanged but posts the
        // reward line.
        ItemManager.UseGetGold(30);
        ItemManager.UseGetCash(4);
        Assert.Equal(gold + 30, Game.Data.gold);
        Assert.Equal("Reward acquired", Game.Text("NotifyLine.text"));
    }

    [Fact]
    public void ManualDamageLab_PriceAndDamageFollowTheLevelUpToTheMax()
    {
        Game.New();
        GiveGold(1000);
        Game.Run("call Popup Show LabPanel");
        // Five clicks charge only four prices, 10+15+22+33 = 80, leaving 920. The progress reads
        // 4/ 4, so the level stops at 5, and the next price of 50 is shown but never paid.
        for (int i = 0; i < 5; i++)
            Game.Run("click Lab1.btnObject");

        Assert.Equal(5, Game.Data._LabInfo[1].level);
        Assert.Equal(1000 - 10 - 15 - 22 - 33, Game.Data.gold);
        Assert.Equal(50, Game.Data._LabInfo[1].reqGold);
        Assert.Equal(30, Game.Data._manualDamage);
        Assert.Equal(35, Game.Data._manualDamageNext);
        Assert.Equal("4/ 4", Game.Text("Lab1.ProgreeText"));
    }

    [Fact]
    public void LabTiers_NextRowsCostsAndTheLastTier()
    {
        Game.New();
        GiveGold(1000);
        Game.Run("call Popup Show LabPanel");
        // One click moves lab 3 to row 4002, which sets auto damage to 75 and skill 1's cost to
        // 10; the notice shows that row's name and icon.
        Game.Run("click Lab3.btnObject");

        Assert.Equal(4002, Game.Data._LabInfo[3].labID);
        Assert.Equal(75, Game.Data._autoDamage);
        Assert.Equal(10, Game.Data._SkillInfo[1].reqMoney);
        Assert.Equal("Equipment master", Game.Text("NotifyBox.text"));
        Assert.Equal("Dron_02", Game.Get<Image>("NotifyBox.icon").sprite.name);

        // Two clicks take lab 2 to its last row, 3003. Its button then reads MAX, is disabled and
        // hides its price icon.
        Game.Run("click Lab2.btnObject");
        Game.Run("click Lab2.btnObject");
        Assert.Equal(3003, Game.Data._LabInfo[2].labID);
        Assert.Equal(15, Game.Data._SkillInfo[0].reqMoney);
        Assert.Equal("MAX", Game.Text("Lab2.btnText"));
        Assert.False(Game.Get<Button>("Lab2.btnObject").interactable);
        Assert.False(Game.Active("Lab2.btnIcon"));
        // Lab 5 is maxed the same way, so its preview shows -- for the next value.
        Game.Run("click Lab5.btnObject");
        Game.Run("click Lab5.btnObject");
        Game.Run("click Lab5.Icon");
        Assert.Equal("--", Game.Text("LabPreView.nextString"));
        Game.Run("call Popup HideSub");

        // Once drone 4 is active, lab 3's button stays disabled even after a gold change.
        Game.Run("call World ActiveDron 4 1");
        GiveGold(1);
        Assert.False(Game.Get<Button>("Lab3.btnObject").interactable);
    }

    [Fact]
    public void AdLab_UpgradesOnlyOnAFinishedAdAndOnline()
    {
        Game.New();
        Game.Run("call Popup Show LabPanel");
        try
        {
            // A skipped ad leaves lab 0 at level 0. Only a finished ad raises it, grants 10 to 20
            // jewels and counts mission slot 3 once.
            Advertisement.result = ShowResult.Skipped;
            Game.Run("click Lab0.btnObject");
            Assert.Equal(0, Game.Data._LabInfo[0].level);

            Advertisement.result = ShowResult.Finished;
            Game.Run("click Lab0.btnObject");
            Assert.Equal(1, Game.Data._LabInfo[0].level);
            Assert.InRange(Game.Data._jewel, 10, 20);
            Assert.Equal(1, Game.Data._missionInfo[3].currentValue);

            // Offline, lab 0's button turns disabled once a gold change refreshes it.
            Application.internetReachability = NetworkReachability.NotReachable;
            GiveGold(1);
            Assert.False(Game.Get<Button>("Lab0.btnObject").interactable);
        }
        finally
        {
            // Both globals go back to their defaults even when an assert fails.
            Advertisement.result = ShowResult.Finished;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }

    [Fact]
    public void LabUnlockAndPreview_JewelsUnlockAndThePreviewUpgradesAfterASecond()
    {
        Game.New();
        // Exactly 10 jewels pay for unlocking lab 4, leaving 0 and hiding its lock button.
        Game.Data._jewel = 10;
        GiveGold(40);
        Game.Run("call Popup Show LabPanel");
        Game.Run("click Lab4.LockbtnObj");
        Assert.Equal(0, Game.Data._jewel);
        Assert.True(Game.Data._SkillInfo[2].isUnlock);
        Assert.False(Game.Active("Lab4.LockbtnObj"));

        // Opening lab 2 through its icon shows the description and cost, without a level-up
        // button.
        Game.Run("click Lab2.Icon");
        Assert.Equal("Raises damage for a while\nCost : 5", Game.Text("LabPreView.currentText"));
        Assert.False(Game.Active("LabPreView.btnLevelUp"));
        Game.Run("call Popup HideSub");

        // A level-up from the preview lands a second later: the row stays 5001 until wait 1, then
        // becomes 5002. Gold falls from 40 to 0 and the preview closes.
        Game.Run("click Lab4.btnObject");
        Game.Run("click LabPreView.btnLevelUp");
        Assert.Equal(5001, Game.Data._LabInfo[4].labID);
        Game.Run("wait 1");
        Assert.Equal(5002, Game.Data._LabInfo[4].labID);
        Assert.Equal(10, Game.Data._SkillInfo[2].reqMoney);
        Assert.Equal(0, Game.Data.gold);
        Assert.False(Game.Active("LabPreView"));
    }

    [Fact]
    public void MissionFormula_TargetStepsByRepeatValueThenMovesPastMaxValue()
    {
        Game.New();
        MisiionInfo slot = Game.Data._missionInfo[0];
        int[] targets = new int[4];
        // Each round forces slot 0 to its target, claims it and records the new target.
        for (int i = 0; i < 4; i++)
        {
            slot.currentValue = slot.targetValue;
            Game.Run("call Popup Show MissionPanel");
            Game.Run("click Mission0.btn");
            Game.Run("call Popup Hide");
            targets[i] = slot.targetValue;
        }

        // 1001 repeats by 2 up to 6, then 1002 by 4 up to 10, the last row.
        Assert.Equal(new[] { 4, 6, 10, 10 }, targets);
        // Claiming past the last row keeps row 1002, and the panel still opens without an error.
        Assert.Equal(1002, slot.missionID);
        Assert.DoesNotContain("error", Game.Run("call Popup Show MissionPanel"));
    }

    [Fact]
    public void MissionCard_ClaimMovesToTheNextRowKeepingProgress()
    {
        Game.New();
        // Row 1001 is claimed at progress 2, and that progress carries over to row 1002, which
        // shows 2/4 and pays 50 to 100 gold.
        Game.Data._missionInfo[0].currentValue = 2;
        Game.Run("call Popup Show MissionPanel");
        Game.Run("click MissionCard.btn");
        Assert.Equal(1002, Game.Data._missionInfo[0].missionID);
        Assert.Equal("2/4", Game.Text("MissionCard.ProgreeText"));
        Assert.InRange(Game.Data.gold, 50, 100);

        // Claiming the last row at 4 keeps it at 1002, and switching panels back and forth must
        // not report an error.
        Game.Data._missionInfo[0].currentValue = 4;
        Game.Run("call Popup Show LabPanel");
        Game.Run("call Popup Show MissionPanel");
        Game.Run("click MissionCard.btn");
        Game.Run("call Popup Show LabPanel");
        Assert.DoesNotContain("error", Game.Run("call Popup Show MissionPanel"));
        Assert.Equal(1002, Game.Data._missionInfo[0].missionID);
    }

    [Fact]
    public void CollectionEffects_AreTheSumOfTheCurrentRows()
    {
        Game.New();
        // Slot 5 is claimed twice and slot 7 once. Each effect equals the value of the row now
        // held: gold rate 0.2, coin rate 0.1, attack untouched.
        Game.Data._CollectionInfo[5].currentValue = 5;
        Game.Data._CollectionInfo[7].currentValue = 1;
        Game.Run("call Popup Show CollectionPanel");
        Game.Run("click Collection5.btn");
        Game.Run("click Collection5.btn");
        Game.Run("click Collection7.btn");
        Assert.Equal(0.2f, Game.Data._EffectInfo[(int)Effect.IncGodlRate].value, 5);
        Assert.Equal(0.1f, Game.Data._EffectInfo[(int)Effect.IncCoinRate].value, 5);
        Assert.Equal(0f, Game.Data._EffectInfo[(int)Effect.IncAllAttack].value);

        // A third claim reaches 6003, the last row, and disables the button.
        Game.Run("click Collection5.btn");
        Assert.Equal(6003, Game.Data._CollectionInfo[5].collectionID);
        Assert.False(Game.Get<Button>("Collection5.btn").interactable);

        // With the 0.2 gold rate in place, item 11 gives 60 to 120 gold.
        Game.Run("call App ItemUse 11");
        Assert.InRange(Game.Data.gold, 60, 120);
    }

    [Fact]
    public void OfflineTime_ABackwardClockCountsAsZeroAndTimersStopAtZero()
    {
        Game.New();
        Game.Run("call App ItemUse 51");
        // A quit time 100 seconds in the future is a backward clock, so elapsed time counts as 0
        // and the 60 seconds from item 51 stay.
        Engine.Quit();
        PlayerPrefs.SetString("QuitTime", DateTime.Now.AddSeconds(100).ToBinary().ToString());
        PlayerPrefs.Save();
        Game.Start();
        Assert.Equal(60, Game.Data._buffInfo[0].time);

        // A quit time 100 seconds in the past is more than the buff's 60 seconds; the timer stops
        // at 0 and never goes negative.
        Engine.Quit();
        PlayerPrefs.SetString("QuitTime", DateTime.Now.AddSeconds(-100).ToBinary().ToString());
        PlayerPrefs.Save();
        Game.Start();
        Assert.Equal(0, Game.Data._buffInfo[0].time);
    }

    [Fact]
    public void BossFail_TimeOutOrEscapeHoldsAtEightAndRetryBringsTheBossBack()
    {
        Game.New();
        // The cheat jumps to planet 1, monster 8. After 30 idle seconds Retry shows, and 2.5
        // seconds later the stage holds at monster 8.
        Game.Run("type Cheat.planetNum 1");
        Game.Run("type Cheat.monsterNum 8");
        Game.Run("click Cheat.btn");
        Game.Run("wait 30");
        Assert.True(Game.Active("Planet.Retry"));
        Game.Run("wait 2.5");
        Assert.Equal(8, Game.Data._monsterID);
        Assert.Equal(1, Game.Data._planetID);

        // Retry brings back monster 9 and hides itself. Escape shows Retry again and falls back to
        // 8 after 2.5 seconds.
        Game.Run("click Planet.Retry");
        Assert.Equal(9, Game.Data._monsterID);
        Assert.False(Game.Active("Planet.Retry"));

        Game.Run("click Planet.Escape");
        Assert.True(Game.Active("Planet.Retry"));
        Game.Run("wait 2.5");
        Assert.Equal(8, Game.Data._monsterID);
    }

    [Fact]
    public void GoldMonster_KilledInTimeGivesBackTheStageMonster()
    {
        Game.New();
        // Ten stored clicks let the call button summon the gold monster; taps go on until the live
        // monster is no longer the gold one.
        Game.Data._clickAmountForGoldMonster = 10;
        Game.Run("wait 1");
        Game.Run("click GoldMonster.GoldMonsterCall");
        while (UnityEngine.Object.FindObjectOfType<G2_Monster>().name == "Monster_Gold(Clone)")
            Game.Run("tap");

        // A kill in time restores stage monster 0 as a non-boss, pays over 300 gold and disables
        // the call button.
        Assert.Equal(0, Game.Data._monsterID);
        Assert.False(Game.Data._isBoss);
        Assert.Equal("Monster_01(Clone)", UnityEngine.Object.FindObjectOfType<G2_Monster>().name);
        Assert.True(Game.Data.gold > 300);
        Assert.False(Game.Get<Button>("GoldMonster.GoldMonsterCall").enabled);
    }

    [Fact]
    public void Cheat_ClampsLevelsAndStopsAtANonNumber()
    {
        Game.New();
        Game.Run("type Cheat.planetNum 2");
        Game.Run("type Cheat.monsterNum 9");
        Game.Run("click Cheat.btn");
        Assert.Equal(new[] { 2, 9 }, new[] { Game.Data._planetID, Game.Data._monsterID });

        // A negative monster number clamps up to 1, and with the hp rate at 0.5 that monster's hp
        // falls between 20 and 30.
        Game.Data._EffectInfo[(int)Effect.DecMonsterHPRate].value = 0.5f;
        Game.Run("type Cheat.monsterNum -3");
        Game.Run("click Cheat.btn");
        Assert.Equal(1, Game.Data._monsterID);
        Assert.InRange(Game.Hp, 20, 30);

        // Two red jewel grants, 10 and then 1, make skill 1's button usable.
        Game.Run("type Cheat.redJewelAmount 10");
        Game.Run("click Cheat.btnGetRedJewel");
        Game.Run("type Cheat.redJewelAmount 1");
        Game.Run("click Cheat.btnGetRedJewel");
        Assert.True(Game.Get<Dradetix_SkillBtnMoney>("Skill01")._skilIBtn.interactable);

        // A non-number for the gold amount surfaces FormatException in the command output and
        // leaves gold at 0.
        Game.Run("type Cheat.goldAmount many");
        Assert.Contains("FormatException", Game.Run("click Cheat.btnGetGold"));
        Assert.Equal(0, Game.Data.gold);

        // The planet number is capped at 1000.
        Game.Run("type Cheat.planetNum 5000");
        Game.Run("click Cheat.btn");
        Assert.Equal(1000, Game.Data._planetID);
    }

    [Fact]
    public void Popup_SubWindowsAndTheWindowsThatAreIgnored()
    {
        Game.New();
        Dradetix_Popup popup = Dradetix_Popup.instance;
        // Showing the popup's own object or null keeps the Tutorial window as showWnd.
        popup.Show(popup.gameObject);
        popup.Show(null);
        Assert.Same(GameObject.Find("Tutorial"), popup.showWnd);

        // ShowSub sets isSub and activates the window; HideSub clears both.
        GameObject sub = Engine.Objects.First(go => go.name == "CollectionPreview");
        popup.ShowSub(sub);
        Assert.True(popup.isSub && sub.activeSelf);
        popup.HideSub();
        Assert.False(popup.isSub || sub.activeSelf);

        // Hide clears the popup's shown state, but the Tutorial window stays active.
        popup.Hide(sub);
        Assert.False(Dradetix_Popup.IsShow);
        Assert.True(Game.Active("Tutorial"));

        // With no icon set, re-enabling the message popup keeps its icon object hidden.
        G2_MessagePop message = Game.Get<G2_MessagePop>("MessagePop");
        message._icon = null;
        message.gameObject.SetActive(false);
        message.gameObject.SetActive(true);
        Assert.False(Game.Active("MessagePop.iconObject"));

        // With QuitWnd active, escape closes it.
        Game.Run("key escape");
        GameObject quit = Engine.Objects.First(go => go.name == "QuitWnd");
        quit.SetActive(true);
        Game.Run("key escape");
        Assert.False(quit.activeSelf);
    }

    [Fact]
    public void DamageSkills_ScaleTheTapsForTheirTime()
    {
        Game.New();
        // Criticals are off, and the hp rate is set before the cheat respawns monster 0, so the
        // hits below are exact.
        Game.Data._manualCriticalProb = 0;
        Game.Data._EffectInfo[(int)Effect.DecMonsterHPRate].value = -9;
        Game.Run("type Cheat.planetNum 1");
        Game.Run("type Cheat.monsterNum 0");
        Game.Run("click Cheat.btn");
        double hp = Game.Hp;
        // While ActiveIncAttack runs a tap removes 22 and counts mission slot 4. Three seconds
        // later a tap removes only 11 (33 - 22), which is half as much.
        Game.Run("call World ActiveIncAttack 3 2");
        Game.Run("tap");
        Assert.Equal(hp - 22, Game.Hp, 6);
        Assert.Equal(1, Game.Data._missionInfo[4].currentValue);
        Game.Run("wait 3");
        Game.Run("tap");
        Assert.Equal(hp - 33, Game.Hp, 6);

        // Mode 1 removes nothing, and mode 7 removes 20 within a second and counts mission slot 6
        // twice.
        Game.Run("call World AttackAtOnece 1 1 5");
        Game.Run("wait 1");
        Assert.Equal(hp - 33, Game.Hp, 6);
        Game.Run("call World AttackAtOnece 1 7 2");
        Game.Run("wait 1");
        Assert.Equal(hp - 53, Game.Hp, 6);
        Assert.Equal(2, Game.Data._missionInfo[6].currentValue);
        // Both: 10 manual and 50 auto damage.
        Game.Run("call World AttackAtOnece 1 9 1");
        Game.Run("wait 1");
        Assert.Equal(hp - 113, Game.Hp, 6);
    }

    [Fact]
    public void JewelSkills_ChargeEachPeriodAndStopBelowTheCost()
    {
        Game.New();
        Game.Run("wait 4");
        Game.Data._jewel = 12;
        // With the Skill04 toggle on, taps scale to 1.5. Within 4 seconds the 12 jewels fall to 2,
        // and the scale returns to 1 once the next charge is out of reach.
        GameObject.Find("Skill04").GetComponent<Dradetix_Toggle>()._isON = true;
        Game.Run("call World StartIncAllDeamge 2 0.5");
        Assert.Equal(1.5f, Game.Data._ActiveManualTapScaler);
        Game.Run("wait 4");
        Assert.Equal(2, Game.Data._jewel);
        Assert.Equal(1f, Game.Data._ActiveManualTapScaler);

        Game.Run("call World StartIncAllDeamge 2 0.5");
        // Deactivating turns the toggle off and resets the scale at once.
        Game.Run("call World DeActiveIncAllDemage Skill04");
        Assert.False(GameObject.Find("Skill04").GetComponent<Dradetix_Toggle>()._isON);
        Assert.Equal(1f, Game.Data._ActiveManualTapScaler);

        // Auto click at 0.5 adds 4 clicks in 1.9 seconds, and after DeActiveAutoClick2 no more
        // arrive.
        Game.Run("call World StartAutoClick 1 0.5");
        Game.Run("wait 1.9");
        Game.Run("call World DeActiveAutoClick2");
        float clicks = Game.Data._clickAmountForSupportShip;
        Assert.Equal(4, clicks);
        Game.Run("wait 2");
        Assert.Equal(clicks, Game.Data._clickAmountForSupportShip);

        Game.Run("call World ActiveAutoClick 2 0.5");
        Game.Run("wait 3");
        Assert.Equal(clicks + 4, Game.Data._clickAmountForSupportShip);
    }

    [Fact]
    public void PlayGames_OfflineStartDoesNotSignInAndScoresNeedASignIn()
    {
        try
        {
            // Starting offline skips sign-in, and ReportScore while signed out records no best
            // score.
            Application.internetReachability = NetworkReachability.NotReachable;
            Game.New();
            GPGS gpgs = Game.Get<GPGS>("GPGS");
            Assert.False(gpgs.Authenticated);
            gpgs.ReportScore(50);
            Assert.Empty(PlayGamesPlatform.Instance.bestScores);
        }
        finally
        {
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }

    [Fact]
    public void Pool_ReusesWhatWasPushedAndTextReturnsAfterItsLifeTime()
    {
        Game.New();
        // A popped object starts inactive. Once activated it switches itself off after 1.1 seconds
        // and is popped next, while a second pop gives a different object.
        GameObject first = ObjectPool.Instance.PopFromPool("flyingText");
        Assert.False(first.activeSelf);
        first.SetActive(true);
        Game.Run("wait 1.1");
        Assert.False(first.activeSelf);
        Assert.Same(first, ObjectPool.Instance.PopFromPool("flyingText"));
        Assert.NotSame(first, ObjectPool.Instance.PopFromPool("flyingText"));
    }
}
