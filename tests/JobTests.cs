using System;
using System.Linq;
using EVVONEX;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One short test for each job of the game, started as a player or a caller starts it.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Counts live objects that are active in the hierarchy and carry a T. Engine.Objects already
    /// leaves out destroyed objects, and GameObject.Find could not serve here because it returns
    /// only the first active object with a given name.
    /// </summary>
    static int Active<T>() where T : Component
    {
        return Engine.Objects.Count(go => go.activeInHierarchy && go.GetComponent<T>() != null);
    }

    [Fact]
    public void TapShootsTheMonsterAndAKillPaysGoldAndBringsTheNext()
    {
        Game.New();
        // With the critical chance at zero a tap always does its base damage, which the exact hp
        // equality below relies on.
        Game.Data._manualCriticalProb = 0;
        double hp = Game.Hp;

        Game.Run("tap");

        // 10 manual damage (lab 2001) times the 10 % of enchant row 1.
        Assert.Equal(hp - 11, Game.Hp, 6);
        // Any active flyingText whose text mesh reads 11 satisfies this, so the check holds
        // however many floating numbers are on screen at once.
        Assert.Contains(Engine.Objects, go => go.activeInHierarchy && go.GetComponent<flyingText>() != null && go.GetComponent<flyingText>()._textMesh.text == "11");

        // TapUntilKill stops as soon as the monster or planet id changes and throws after 50 taps,
        // so a monster with too much hp fails here rather than hanging.
        Game.TapUntilKill();

        Assert.Equal(1, Game.Data._monsterID);
        Assert.Equal(6, Game.Data.gold);
        Assert.Equal(11, PlayGamesPlatform.Instance.bestScores["LEADERBOARD_ID_PLACEHOLDER"]);
        Assert.Equal(1f, Game.Get<G2_Planet>("Planet").Hpbar.fillAmount);
        // The next monster's hp is only bounded, so its formula may land anywhere from 24 to 36
        // without failing the test.
        Assert.InRange(Game.Hp, 24, 36);

        // The scene loaded again: the old scene's touch handler went with it.
        Game.Reload();
        // Reload keeps static fields, so a tap handler left over from the first scene would apply
        // a second 11 and the drop would read 22 instead of 11.
        hp = Game.Hp;
        Game.Run("tap");
        Assert.Equal(hp - 11, Game.Hp, 6);
    }

    [Fact]
    public void BeatingTheBossInTimeMovesToTheNextPlanet()
    {
        Game.New();
        // Cheat fields are filled with type and applied with click; planet 1 and monster 8 land on
        // monster id 9, the boss stage, where the escape button is shown.
        Game.Run("type Cheat.planetNum 1");
        Game.Run("type Cheat.monsterNum 8");
        Game.Run("click Cheat.btn");
        Assert.Equal(9, Game.Data._monsterID);
        Assert.True(Game.Active("Planet.Escape"));

        // One second into the timed boss fight the time bar has drained a little, so its fill must
        // lie between 0.9 and 0.99.
        Game.Run("wait 1");
        Assert.InRange(Game.Get<G2_Planet>("Planet").TimeBar.fillAmount, 0.9f, 0.99f);
        // Unlike TapUntilKill this loop has no tap limit; it runs until the hp text reads 0 or
        // less.
        while (Game.Hp > 0)
            Game.Run("tap");
        // The seven seconds let the game move on to the next planet before the checks below.
        Game.Run("wait 7");

        Assert.Equal(2, Game.Data._planetID);
        Assert.Equal(0, Game.Data._monsterID);
        // The boss kill is credited to mission 2, and the new planet id must already be in the
        // saved PlayerData JSON, not only in memory.
        Assert.Equal(1, Game.Data._missionInfo[2].currentValue);
        Assert.Contains("\"_planetID\":2", PlayerPrefs.GetString("PlayerData"));
    }

    [Fact]
    public void FullGaugeCallsTheGoldMonsterThatPaysOnEachHit()
    {
        Game.New();
        Button call = Game.Get<Button>("GoldMonster.GoldMonsterCall");
        // The call button starts disabled; ten taps and a second of frames must fill the gauge and
        // enable it.
        Assert.False(call.enabled);
        Game.Run("tap 10");
        Game.Run("wait 1");
        Assert.True(call.enabled);

        Game.Run("click GoldMonster.GoldMonsterCall");
        // Calling the gold monster spends the whole tap gauge, leaving it at 0.
        Assert.Equal(0, Game.Data._clickAmountForGoldMonster);
        // FindObjectOfType returns the first active G2_Monster; the "(Clone)" suffix that
        // Instantiate adds shows it is a copy of the gold monster prefab.
        Assert.Equal("Monster_Gold(Clone)", UnityEngine.Object.FindObjectOfType<G2_Monster>().name);
        double gold = Game.Data.gold;
        Game.Run("tap");
        Assert.True(Game.Data.gold > gold);

        // After 31 seconds the gold monster has left, and the monster back in its place is not a
        // boss.
        Game.Run("wait 31");
        Assert.NotEqual("Monster_Gold(Clone)", UnityEngine.Object.FindObjectOfType<G2_Monster>().name);
        Assert.False(Game.Data._isBoss);
    }

    [Fact]
    public void DroneFiresVolleysAndCreditsItsMission()
    {
        Game.New();
        double hp = Game.Hp;

        // The call command runs ActiveDron on World with 4 and 1; the mission counter at index 1
        // goes up at launch, before any volley is fired.
        Game.Run("call World ActiveDron 4 1");
        Assert.Equal(1, Game.Data._missionInfo[1].currentValue);
        Assert.Equal("Drone launched!", Game.Text("NotifyLine.text"));
        // Five seconds cover the whole flight: 2 volleys of 10 × 0.5 = 5 damage each, 10 in all,
        // and afterwards _isOnDron is false again.
        Game.Run("wait 5");

        // (4 - 2) / 1 volleys of 10 manual damage times 50 % drone damage.
        Assert.Equal(hp - 10, Game.Hp, 6);
        Assert.False(Game.Get<G2_Charactor>("World")._isOnDron);
    }

    [Fact]
    public void SkillButtonsTakeJewelsCountDownAndComeBack()
    {
        Game.New();
        Game.Data._jewel = 12;
        // UseSkill 2 5 charges 5 jewels, 12 down to 7, and starts a countdown shown as 00:02;
        // after it the label shows the price 5 again and the button can be pressed.
        Game.Run("call Skill01 UseSkill 2 5");
        Assert.Equal(7, Game.Data._jewel);
        Assert.Equal("00:02", Game.Text("Skill01.text"));
        Game.Run("wait 2.5");
        Assert.Equal("5", Game.Text("Skill01.text"));
        Assert.True(Game.Get<Dradetix_SkillBtnMoney>("Skill01")._skilIBtn.interactable);

        // Hidden during its countdown, the button finishes it once shown again.
        Game.Run("call Skill01 UseSkill 2 5");
        // Engine.Deactivate ends every coroutine the button owns, so the countdown seen after
        // SetActive(true) has to be started again when the button is re-enabled; 00:01 instead of
        // a fresh 00:02 shows it goes on with the remaining time. The jewels go from 7 to 2 for
        // this second use.
        GameObject skill = GameObject.Find("Skill01");
        skill.SetActive(false);
        skill.SetActive(true);
        Assert.Equal("00:01", Game.Text("Skill01.text"));
        Game.Run("wait 2.5");
        Assert.Equal("5", Game.Text("Skill01.text"));
        Assert.True(Game.Active("Skill01.MoneyIcon"));

        // Skill05's button is still disabled after 2 seconds and usable by 3.5; its text component
        // ends up disabled, and the show command's output then leaves Skill05.text out.
        Game.Run("call Skill05 UseSkill 1 2");
        Assert.False(Game.Get<Button>("Skill05.btn").interactable);
        Game.Run("wait 2");
        Assert.False(Game.Get<Button>("Skill05.btn").interactable);
        Game.Run("wait 1.5");
        Assert.True(Game.Get<Button>("Skill05.btn").interactable);
        Assert.False(Game.Get<Text>("Skill05.text").enabled);
        Assert.DoesNotContain("Skill05.text", Game.Run("show Skill05"));
    }

    [Fact]
    public void LabCardLevelsUpManualDamageWithGold()
    {
        Game.New();
        // The level 1 card costs 10 gold and a new game has none, so its button starts not
        // interactable.
        Game.Run("call Popup Show LabPanel");
        Assert.Equal("Lv 1 Battleship damage", Game.Text("Lab1.Title"));
        Assert.Equal("10", Game.Text("Lab1.btnText"));
        Assert.False(Game.Get<Button>("Lab1.btnObject").interactable);

        // The cheat adds 100 gold and one upgrade costs 10: 90 gold left, level 2, manual damage
        // from 10 to 15, and the next price shown is 15.
        Game.Run("type Cheat.goldAmount 100");
        Game.Run("click Cheat.btnGetGold");
        Game.Run("click Lab1.btnObject");

        Assert.Equal(90, Game.Data.gold);
        Assert.Equal(2, Game.Data._LabInfo[1].level);
        Assert.Equal(15, Game.Data._manualDamage);
        Assert.Equal("Lv 2 Battleship damage", Game.Text("Lab1.Title"));
        Assert.Equal("15", Game.Text("Lab1.btnText"));
        // Mission 0 starts at 1 on a new game, as the 1/2 in the mission test shows, and this
        // upgrade raises it to 2.
        Assert.Equal(2, Game.Data._missionInfo[0].currentValue);
    }

    [Fact]
    public void LabBadgesCountAffordableUpgradesAndEnchant()
    {
        Game.New();
        Game.Run("wait 1");
        // With no gold nothing is affordable, so the lab tab badge stays hidden after a second of
        // frames.
        Assert.False(Game.Active("LabNotify.tabbNotify"));

        // 10 gold buys exactly the level 1 card priced 10, so the badge counts 1 affordable
        // upgrade and lights the lab sub-badge but not the enchant one.
        Game.Data.gold = 10;
        Game.Run("wait 1");
        Assert.Equal(1, Game.Get<G2_LabNotify>("LabNotify")._num);
        Assert.True(Game.Active("LabNotify.tabbNotify"));
        Assert.True(Game.Active("LabNotify.labSubNotify"));
        Assert.False(Game.Active("LabNotify.enchantSubNotify"));

        // 5 coins are enough for an enchant, which lights its own sub-badge within a second.
        Game.Data._coin = 5;
        Game.Run("wait 1");
        Assert.True(Game.Active("LabNotify.enchantSubNotify"));

        // Hidden, the badge counts nothing; shown again, it counts on.
        GameObject badge = GameObject.Find("LabNotify");
        badge.SetActive(false);
        // Dropping the coins while the badge is hidden makes a stale value visible: _enchant stays
        // true until the badge is shown and counts again.
        Game.Data._coin = 0;
        Game.Run("wait 1.1");
        Assert.True(badge.GetComponent<G2_LabNotify>()._enchant);
        badge.SetActive(true);
        Game.Run("wait 1.1");
        Assert.False(badge.GetComponent<G2_LabNotify>()._enchant);
    }

    [Fact]
    public void ClaimingAMissionPaysItsRewardAndRaisesTheTarget()
    {
        Game.New();
        Game.Run("wait 1");
        // Mission 0 starts at 1 of 2, below its target, so neither the notify badge nor the claim
        // button is on.
        Assert.False(Game.Active("MissionNotify.Notify"));
        Game.Run("call Popup Show MissionPanel");
        Assert.Equal("1/2", Game.Text("Mission0.ProgreeText"));
        Assert.False(Game.Get<Button>("Mission0.btn").interactable);

        // Setting the progress to the target by hand is enough for the badge and its mission
        // sub-badge to light within a second.
        Game.Data._missionInfo[0].currentValue = 2;
        Game.Run("wait 1");
        Assert.True(Game.Active("MissionNotify.Notify"));
        Assert.True(Game.Active("MissionNotify.missionSubNotify"));
        // Showing the lab panel and then the mission panel again makes the mission list show anew
        // with progress 2 before the claim.
        Game.Run("call Popup Show LabPanel");
        Game.Run("call Popup Show MissionPanel");
        Game.Run("click Mission0.btn");

        // Claiming pays 50 to 100 gold and raises the target from 2 to 4, while the progress stays
        // at 2.
        Assert.InRange(Game.Data.gold, 50, 100);
        Assert.Equal(4, Game.Data._missionInfo[0].targetValue);
        Assert.Equal("2/4", Game.Text("Mission0.ProgreeText"));
    }

    [Fact]
    public void CollectionLevelsUpWhenItsTargetIsMet()
    {
        Game.New();
        // Using item 31 gives what collection 0 needs, so its progress reads 1/1.
        Game.Run("call App ItemUse 31");
        Game.Run("call Popup Show CollectionPanel");
        Assert.Equal("1/1", Game.Text("Collection0.ProgreeText"));

        // Claiming moves the row on to collection 1002 with a target of 3 and adds 0.1, that is 10
        // %, to the all-attack effect.
        Game.Run("click Collection0.btn");

        Assert.Equal(1002, Game.Data._CollectionInfo[0].collectionID);
        Assert.Equal("1/3", Game.Text("Collection0.ProgreeText"));
        Assert.Equal(0.1f, Game.Data._EffectInfo[(int)Effect.IncAllAttack].value, 5);
        // Tapping the row's icon opens the preview titled with this collection.
        Game.Run("click Collection0.Icon");
        Assert.Equal("Collection 1", Game.Text("CollectionPreview.title"));
    }

    [Fact]
    public void GoldCouponAddsGoldAndShowsItsNotice()
    {
        Game.New();
        // Item 11 is the gold coupon: 50 to 100 gold and a notice line that is gone again within 3
        // seconds.
        Game.Run("call App ItemUse 11");
        Assert.InRange(Game.Data.gold, 50, 100);
        Assert.Equal("Gold acquired", Game.Text("NotifyLine.text"));
        Game.Run("wait 3");
        Assert.False(Game.Active("NotifyLine.text"));
    }

    [Fact]
    public void LootIsPickedUpByATapOrByItself()
    {
        Game.New();
        // tapat taps at a screen point; at 600,1200 it picks up the gold loot, which pays 50 to
        // 100 gold and hides the loot.
        Game.Run("tapat 600 1200");
        Assert.InRange(Game.Data.gold, 50, 100);
        Assert.False(Game.Active("ItemGoldUp"));

        double gold = Game.Data.gold;
        // A tap at 400,1200 picks up another loot that pays gold and also brings out the flying
        // gold effect.
        Game.Run("tapat 400 1200");
        Assert.True(Game.Data.gold > gold);
        Assert.True(Game.Active("Fly_Eft_Gold(Clone)"));

        // Within 4 seconds the jewel loot is taken without a tap and the effect is out of sight.
        // Exactly one effect object still exists among the live objects, so it was deactivated
        // into the pool rather than destroyed.
        Game.Run("wait 4");
        Assert.InRange(Game.Data._jewel, 10, 20);
        Assert.False(Game.Active("ItemJewelUp"));
        Assert.False(Game.Active("Fly_Eft_Gold(Clone)"));
        Assert.Single(Engine.Objects, go => go.name == "Fly_Eft_Gold(Clone)");

        // Loot and its effect back from the pool drift again.
        ObjectPool.Instance.PopFromPool("ItemLoot").SetActive(true);
        Game.Run("tapat 400 1200");
        Game.Run("wait 1");
        // The effect showing again means a loot and effect reused from the pool move again instead
        // of keeping their finished state.
        Assert.True(Game.Active("Fly_Eft_Gold(Clone)"));
    }

    [Fact]
    public void ExplorationResultsListItemsAndCloseIntoThePool()
    {
        Game.New();
        Game.Run("call Popup Show ExplorationResultPopup");
        Game.Run("call App ItemUse 11");
        Game.Run("call App ItemUse 13");
        // Right after the two items are used no result row is active yet; the rows only appear
        // within the 0.6 seconds that follow.
        Assert.Equal(0, Active<G2_ExplorationResult>());

        Game.Run("wait 0.6");

        // GetComponentsInChildrenActive is the extension below. It keeps the rows in
        // Engine.Objects order, which the ordered comparison with gold first and coins second
        // relies on.
        G2_ExplorationResult[] rows = UnityEngine.Object.FindObjectOfType<G2_ExplorationResultManager>().GetComponentsInChildrenActive();
        Assert.Equal(new[] { "Gold acquired", "Coins acquired" }, rows.Select(r => r._text.text));
        // The coin row's amount shows the player's coin total after the item was used.
        Assert.Equal(Game.Data._coin.ToString(), rows[1]._Amount_text.text);
        // Closing the popup must leave no result row active anywhere, not only under the manager.
        Game.Run("click ExplorationResultPopup.ExpResultClose");
        Assert.Equal(0, Active<G2_ExplorationResult>());
    }

    [Fact]
    public void OfflineTimeIsTakenOffTheTimersAtTheNextStart()
    {
        Game.New();
        // Item 51 starts buff 0 with 60 seconds.
        Game.Run("call App ItemUse 51");
        Assert.Equal(60, Game.Data._buffInfo[0].time);
        // Quit saves first; QuitTime is then overwritten with a time 25 seconds back, as
        // DateTime.ToBinary text, and saved again so that the next start reads it.
        Engine.Quit();
        PlayerPrefs.SetString("QuitTime", DateTime.Now.AddSeconds(-25).ToBinary().ToString());
        PlayerPrefs.Save();

        Game.Start();

        // 60 − 25 leaves 35 seconds; the lower bound of 34 allows for real time spent during the
        // start.
        Assert.InRange(Game.Data._buffInfo[0].time, 34, 35.01);
        // After the same offline time, exploration slot 3 holds id 3, and the notify counts 7
        // explorations, lighting its exploration sub-badge but not the collection one.
        Assert.Equal(3, Game.Get<G2_Exploration>("Exploration3")._expID);
        Game.Run("wait 1");
        Assert.Equal(7, Game.Get<G2_ExplorationNotify>("ExplorationNotify")._numExploration);
        Assert.True(Game.Active("ExplorationNotify.Notify"));
        Assert.True(Game.Active("ExplorationNotify.exporationSubNotify"));
        Assert.False(Game.Active("ExplorationNotify.collectionSubNotify"));
    }

    [Fact]
    public void ASecondStartFindsTheGameAsItWasLeft()
    {
        Game.New();
        // Two kills take the player from monster 0 to monster 2 on planet 1.
        Game.TapUntilKill();
        Game.TapUntilKill();
        // The extra 100 gold pays for one lab upgrade; the gold left afterwards is what the
        // restart must bring back exactly.
        Game.Data.gold += 100;
        Game.Run("call Popup Show LabPanel");
        Game.Run("click Lab1.btnObject");
        double gold = Game.Data.gold;

        // Restart sends OnApplicationQuit and saves PlayerPrefs before Start clears all static
        // state and the data singleton, so every value below has to come from the saved data.
        Game.Restart();

        Assert.Equal(gold, Game.Data.gold);
        Assert.Equal(1, Game.Data._planetID);
        Assert.Equal(2, Game.Data._monsterID);
        Assert.Equal(2, Game.Data._LabInfo[1].level);
        Assert.Equal(15, Game.Data._manualDamage);
        Assert.Equal(2, Game.Data._missionInfo[0].currentValue);
    }

    [Fact]
    public void OptionsAreStoredAndAppliedAtTheNextStart()
    {
        Game.New();
        Assert.Equal("Ver 1.0", Game.Text("Option.version"));
        // The toggles named 1 and 0 follow the saved Language value: 1 is on at first, and after
        // Language is set to 0 and the game restarts, 0 is on.
        Assert.True(Game.Get<Toggle>("1").isOn);
        Assert.False(Game.Get<Toggle>("0").isOn);
        Game.Run("click SoundBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        // Language is written straight to PlayerPrefs; the Engine.Quit inside Restart saves it to
        // the file along with the rest.
        PlayerPrefs.SetInt("Language", 0);

        Game.Restart();

        Dradetix_SoundManager sound = Game.Get<Dradetix_SoundManager>("SoundManager");
        // Sound off stops the background music but leaves the effect source enabled.
        Assert.False(sound._BGM.enabled);
        Assert.True(sound._SoundEffect.enabled);
        Assert.False(Game.Get<Toggle>("SoundBtn").isOn);
        Assert.True(Game.Get<Toggle>("0").isOn);
        Game.Run("call Popup Show LabPanel");
        // Language 0 shows the lab card titles in Korean.
        Assert.Equal("Lv 1 전함 공격력", Game.Text("Lab1.Title"));
        // With effects still enabled, a click sound is played through the effect source.
        sound.ClickSnd();
        Assert.Same(sound._clickAudioClip, sound._SoundEffect.lastPlayed);
    }

    [Fact]
    public void PopupsShowOneMainWindowAtATime()
    {
        Game.New();
        // A new game opens with the tutorial, stretched to the full screen width with anchorMax.x
        // at 1.
        Assert.True(Game.Active("Tutorial"));
        Assert.Equal(1f, Game.Get<RectTransform>("Tutorial").anchorMax.x);

        // Showing the mission panel hides the tutorial; hiding the panel afterwards leaves no main
        // window open and IsShow false.
        Game.Run("call Popup Show MissionPanel");
        Assert.False(Game.Active("Tutorial"));
        Assert.True(Game.Active("MissionPanel"));
        Game.Run("call Popup Hide");
        Assert.False(Game.Active("MissionPanel"));
        Assert.False(Dradetix_Popup.IsShow);

        // While the message popup's icon is active, Escape must not bring up the quit window.
        Assert.True(Game.Active("MessagePop.iconObject"));
        Game.Run("key escape");
        Assert.False(Game.Active("QuitWnd"));
    }

    [Fact]
    public void CheatPanelSetsTheLevelAndCurrencies()
    {
        Game.New();
        // The entered numbers are not stored as typed: planet 0 and monster 12 give planet 1 and
        // monster 9.
        Game.Run("type Cheat.planetNum 0");
        Game.Run("type Cheat.monsterNum 12");
        Game.Run("click Cheat.btn");
        Assert.Equal(1, Game.Data._planetID);
        Assert.Equal(9, Game.Data._monsterID);

        Game.Run("type Cheat.goldAmount 500");
        Game.Run("type Cheat.redJewelAmount 30");
        Game.Run("type Cheat.greenJewelAmount 7");
        // Red jewels go to _jewel and green jewels to _coin, so the three amounts map to gold,
        // _jewel and _coin in that order.
        Game.Run("click Cheat.btnGetGold");
        Game.Run("click Cheat.btnGetRedJewel");
        Game.Run("click Cheat.btnGetGreenJewel");
        Assert.Equal(new double[] { 500, 30, 7 }, new double[] { Game.Data.gold, Game.Data._jewel, Game.Data._coin });

        // Erase all sets all three currencies back to 0.
        Game.Run("click Cheat.btnEraseAll");
        Assert.Equal(new double[] { 0, 0, 0 }, new double[] { Game.Data.gold, Game.Data._jewel, Game.Data._coin });
    }

    [Fact]
    public void PlayGamesSignsInAndTakesScoresAndProgress()
    {
        Game.New();
        GPGS gpgs = Game.Get<GPGS>("GPGS");
        Assert.True(gpgs.Authenticated);
        Assert.False(string.IsNullOrEmpty(gpgs._authCode));

        // Achievement progress 99 records nothing, while 100 records full progress under the
        // placeholder achievement id.
        gpgs.UnlockAchievement(99);
        Assert.Empty(PlayGamesPlatform.Instance.progress);
        gpgs.UnlockAchievement(100);
        Assert.Equal(100, PlayGamesPlatform.Instance.progress["ACHIEVEMENT_ID_PLACEHOLDER"]);
        gpgs.ReportScore(42);
        Assert.Equal(42, PlayGamesPlatform.Instance.bestScores["LEADERBOARD_ID_PLACEHOLDER"]);

        // Opening the leaderboard UI after signing out signs the player in again.
        gpgs.SignOut();
        Assert.False(gpgs.Authenticated);
        gpgs.ShowLeaderboardUI();
        Assert.True(gpgs.Authenticated);
    }

    [Fact]
    public void NumbersGetALetterPerThousandGroup()
    {
        // 1000 gives 1.000A and 12345 gives 12.345A, so the number is shown in thousands with
        // three decimals and one letter; at 1e78 the suffix has run past single letters into AA.
        // StringToDouble reverses this within six decimal places.
        Assert.Equal("12.345A", MyUtils.DoubleToString(12345));
        Assert.Equal(12345, MyUtils.StringToDouble("12.345A"), 6);
        Assert.Equal("1.000AA", MyUtils.DoubleToString(1e78));
        Assert.Equal("1.000A", MyUtils.IntToString(1000));
    }

    [Fact]
    public void C2TDemoGeneratesATableClassFromItsCsv()
    {
        Game.New();
        Assert.Equal("id,name,power\n1,Scout,1.5\n2,Cruiser,3", Game.Get<InputField>("C2TDemo.input").text);
        Game.Run("type C2TDemo.input");
        Game.Run("click C2TDemo.Generate");
        Assert.Equal("", Game.Text("C2TDemo.output"));

        // With a single data row the generator writes a SampleTable class and types each column
        // from its sample: 1 as int, Scout as string, 1.5 as float.
        Game.Get<InputField>("C2TDemo.input").text = "id,name,power\n1,Scout,1.5";
        Game.Run("click C2TDemo.Generate");

        string code = Game.Text("C2TDemo.output");
        Assert.Contains("public class SampleTable", code);
        Assert.Contains("public int id;", code);
        Assert.Contains("public string name;", code);
        Assert.Contains("public float power;", code);
    }

    [Fact]
    public void SmallPartsDoWhatTheirCodeSays()
    {
        Game.New();
        // A 2-second timer is not out after 1.5 seconds but is out after 3, and Reset clears it
        // again.
        Timer timer = new Timer(2);
        timer.Update(1.5f);
        Assert.False(timer.IsTimeOut);
        timer.Update(1.5f);
        Assert.True(timer.IsTimeOut);
        timer.Reset();
        Assert.False(timer.IsTimeOut);

        Score score = new Score();
        // 999990 + 50 would be 1000040, but the private _score stops at 999999.
        score.Add(999990);
        score.Add(50);
        Assert.Equal(999999, typeof(Score).GetField("_score", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(score));

        // The scene's ObjectPool and Singleton<ObjectPool>.Instance must be the same object.
        Assert.Same(UnityEngine.Object.FindObjectOfType<ObjectPool>(), Singleton<ObjectPool>.Instance);
        Assert.Equal("Planet_002", Dradetix_Resource.GetSprite("Planet_002").name);
        Assert.Equal("flyingText", Dradetix_Prefeb.GetPrefeb("flyingText").name);

        // The object is built on a loaded scene, so each AddComponent runs Awake and OnEnable at
        // once through Engine.Wake, and Start follows on the next frame. The 0.1 second wait runs
        // Start and Update, after which the object is inactive and its SpriteRenderer holds
        // Planet_002.
        GameObject parts = new GameObject("Parts");
        parts.AddComponent<SpriteRenderer>();
        parts.AddComponent<Image>();
        parts.AddComponent<spriterender>();
        Dradetix_ProgressBar bar = parts.AddComponent<Dradetix_ProgressBar>();
        bar.progressText = parts.AddComponent<Text>();
        parts.AddComponent<Deactive>();
        Game.Run("wait 0.1");
        Assert.False(parts.activeSelf);
        Assert.Equal("Planet_002", parts.GetComponent<SpriteRenderer>().sprite.name);
        // Value 100 fills the image fully and writes 100 into the text even though the object is
        // now inactive.
        bar.Value = 100;
        Assert.Equal(1f, parts.GetComponent<Image>().fillAmount);
        Assert.Equal("100", bar.progressText.text);
    }
}

static class ResultRows
{
    /// <summary>
    /// Collects the G2_ExplorationResult of each active object whose parent is the manager itself,
    /// so deeper children are skipped. The order is that of Engine.Objects, which filters the
    /// engine's object list and so keeps creation order.
    /// </summary>
    public static G2_ExplorationResult[] GetComponentsInChildrenActive(this G2_ExplorationResultManager manager)
    {
        return Engine.Objects.Where(go => go.activeInHierarchy && go.transform.parent == manager.transform && go.GetComponent<G2_ExplorationResult>() != null)
            .Select(go => go.GetComponent<G2_ExplorationResult>()).ToArray();
    }
}
