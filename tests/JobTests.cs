/*
 * Plays the game's scenes end to end through the Play base class. Each test begins with Game or
 * Host.Start, then acts through Do strings: "click" plus an object, a method and its arguments, or
 * "wait" seconds, "aim", "walk" or "spawn" plus a name. It then checks live objects, PlayerPrefs
 * and the captured console output. Order matters inside a test, because a click can only reach
 * objects that earlier steps created, such as the ShopItem(Clone) rows that GenWeaponList fills.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job that the player or the engine starts, started as its user starts it.
public class JobTests : Play
{
    [Fact]
    public void StartingAMissionOpensTheShopPausedWithGirlsAndMusic()
    {
        // Enters the level through the click the menu's Play object receives, so the checks see
        // the scene as it first opens: the shop is up, time is stopped and the move joystick is
        // off.
        Host.Start(0);
        Do("click Play LoadLevel 1");

        Assert.True(Find("SHOP").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Get<Canvas>("MoveJoystick").enabled);
        GirlBot[] girls = All<GirlBot>();
        Assert.Equal(5, girls.Length);
        // Each of the five girls must stand exactly on one of the four waypoints, so at least two
        // girls share a waypoint.
        Vector3[] waypoints = Enumerable.Range(1, 4).Select(i => Find("Waypoint" + i).transform.position).ToArray();
        Assert.All(girls, g => Assert.Contains(g.transform.position, waypoints));
        AudioSource music = Get<AudioSource>("AudioController");
        Assert.True(music.isPlaying);
        Assert.Equal("GameMusic", music.clip.name);
        Assert.Equal("Girls alive: 5", Get<Text>("GirlsAlive").text);
    }

    [Fact]
    public void BuyingAndSelectingWeaponsSpendsMoneyAndShowsTheLoadout()
    {
        Game();
        // Two GiveMeMoney clicks at 500 each make 1000, as the GameManager test's Score1 500 and
        // ScoreText 1000 show. The first Buy click buys the shotgun and selects it, leaving 400.
        Do("click Shop GiveMeMoney", "click Shop GiveMeMoney", "click Shop GenWeaponList 1", "click ShopItem(Clone) Buy");
        ShopWeaponItem shotgun = Get<ShopWeaponItem>("ShopItem(Clone)");
        Assert.Equal(400, Pc.money);
        Assert.True(shotgun.isbuy && shotgun.isSelect && shotgun.btnBullet.activeSelf && !shotgun.btnWeapon.activeSelf);

        // A Buy click on a weapon already owned buys ammunition instead: money falls by 60, from
        // 400 to 340, and the bullet text reads 8.
        Do("click ShopItem(Clone) Buy");
        Assert.Equal(340, Pc.money);
        Assert.Equal("8", shotgun.bulletText.text);
        // The newest pick takes Selected1, and the pistol moves down to Selected2.
        Assert.Equal("Shotgun", Get<ShopWeaponItem>("Selected1").Name.text);
        Assert.Equal("Pistol", Get<ShopWeaponItem>("Selected2").Name.text);

        // Clear leaves the pistol alone in Selected1 and shows the shotgun's Select button. Select
        // then puts the shotgun back in the first slot.
        Do("click Shop Clear");
        Assert.True(shotgun.btnSelect.activeSelf);
        Assert.Equal("Pistol", Get<ShopWeaponItem>("Selected1").Name.text);
        Do("click ShopItem(Clone) Select");
        Assert.Equal("Shotgun", Get<ShopWeaponItem>("Selected1").Name.text);

        // 59 is one short of the 60 a magazine cost above. The wait lets the scene run before the
        // background colour is read as fonInActive.
        Pc.money = 59;
        Do("wait 0.1");
        Assert.Equal(shotgun.fonInActive, shotgun.fon.color);
    }

    [Fact]
    public void UpgradesAndBoostersAreBoughtSavedAndReadBackOnTheNextMission()
    {
        // 800 is the 1000 passed to Game less two purchases at the first price of 100. Both prices
        // then read 150, the next step.
        Game(1000);
        Do("click StatHealth BuyUp", "click BoostGranede BuyBoost");
        Assert.Equal(1, Get<ShopStats>("StatHealth").slider.value);
        Assert.Equal(150, Get<ShopStats>("StatHealth").price);
        Assert.Equal(1, Get<ShopBooster>("BoostGranede").count);
        Assert.Equal(150, Get<ShopBooster>("BoostGranede").price);
        Assert.Equal(800, Pc.money);

        CloseShop();
        // After the shop closes, the grenade bought here appears in Pc.bCount. The checks after
        // NextMissionButton show the upgrade, the booster and the money carried into the next
        // mission.
        Assert.Equal(1, Pc.bCount);
        Do("wait 0.5", "click GameController NextMissionButton");

        Assert.Equal(1, Get<ShopStats>("StatHealth").slider.value);
        Assert.Equal(150, Get<ShopStats>("StatHealth").price);
        Assert.Equal(1, Get<ShopBooster>("BoostGranede").count);
        Assert.Equal(800, Pc.money);
    }

    [Fact]
    public void ClosingTheShopArmsThePlayerAndOpensTheTutor()
    {
        Game(3000);
        Do("click Shop GenWeaponList 3", "click BuyWeapon#1 Buy", "click BuyBullets#1 Buy");
        Do("click StatHealth BuyUp", "click StatArmor BuyUp", "click StatSpeed BuyUp", "click StatSpeed BuyUp");
        Do("click BoostArmor BuyBoost", "click Boostx2 BuyBoost");
        // Both closes are needed, the Shop's and then the GameController's. After them the tutor
        // shows, the shop hides and time stays at 0.
        Do("click Shop CloseShop", "click GameController CloseShop");

        // The AK bought from list 3 comes before the pistol, and each starts with a full magazine:
        // 30 and 12.
        Assert.Equal(new[] { "AK", "Pistol" }, Wc.weapons.Select(w => w.weaponName));
        Assert.Equal(new[] { 30, 12 }, Wc.weapons.Select(w => w.bulletsInMag));
        Assert.True(Wc.weapons[0].isActive);
        // 600 is the 500 health seen in other tests after one health upgrade. The two speed clicks
        // give 3, and the x2 booster gives a damage multiplier of 2.
        Assert.Equal(600, Me.health);
        Assert.Equal(10, Me.armorValue);
        Assert.Equal(110, Me.armorHealth);
        Assert.Equal(3, Me.speed);
        Assert.Equal(2, Me.damageMulti);
        Assert.True(GameController.Instance.tutor.activeSelf);
        Assert.False(GameController.Instance.SHOP.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void AlligatorsComeEveryThreeSecondsUpToTheCapAndBiteTheGirls()
    {
        Game();
        CloseShop();
        GirlBot walker = All<GirlBot>()[0];
        Vector3 girl = walker.transform.position;
        // One alligator exists after 3.1 s, by which time the first girl has moved; exactly two
        // exist after 9.1 s.
        Do("wait 3.1");
        Assert.Single(All<AlligatorBot>());
        Assert.NotEqual(girl, walker.transform.position);
        Do("wait 6");
        Assert.Equal(2, All<AlligatorBot>().Length);

        // Each but the last is killed as it comes: the mission's five come, and no more.
        var seen = new System.Collections.Generic.List<AlligatorBot>();
        for (int i = 0; i < 20; i++)
        {
            // Except(seen) keeps only the alligators that came since the last pass. Twenty
            // one-second passes give all five time to come, and the fifth is recorded but left
            // alive for the bite check below.
            foreach (AlligatorBot a in All<AlligatorBot>().Except(seen).ToList())
            {
                seen.Add(a);
                if (seen.Count < 5) a.GetHit(1000);
            }
            Do("wait 1");
        }
        Assert.Equal(5, seen.Count);

        // The last one, put beside a girl, bites till girls bleed and die.
        seen[4].transform.position = All<GirlBot>().First(g => g.health > 0).transform.position;
        Do("wait 1.5");
        Assert.Contains(All<GirlBot>(), g => g.health < 100);
        Assert.Contains(All<Transform>(), t => t.name == "Blood(Clone)");
        Do("wait 20");
        Assert.NotEqual("Girls alive: 5", Get<Text>("GirlsAlive").text);
    }

    [Fact]
    public void ShootingHurtsTheAlligatorAndTheGunReloads()
    {
        Game();
        CloseShop();
        // The test waits past the first arrival so that there is an alligator to aim at. With
        // nothing bought, weapons[0] is the pistol.
        Do("wait 3.1");
        AlligatorBot alligator = All<AlligatorBot>()[0];
        float health = alligator.health;
        Weapon pistol = Wc.weapons[0];

        // The half-second waits let the held trigger fire and the shots land before health and the
        // magazine are read.
        Do("aim " + alligator.name, "click FPSController SetFire true", "wait 0.5", "click FPSController SetFire false", "wait 0.5");
        Assert.True(alligator.health < health);
        Assert.True(pistol.bulletsInMag < 12);

        Do("click FPSController ReloadCurrentWeapon", "wait 0.5");
        // Reloading refills 12 rounds and leaves 48 spare magazines. WeaponText shows 12/576, and
        // 576 is 48 × 12, so its second number counts rounds rather than magazines.
        Assert.Equal(12, pistol.bulletsInMag);
        Assert.Equal(48, pistol.bulletsMag);
        Assert.Equal("12/576", Get<Text>("WeaponText").text);

        // With one round left, holding fire for 1.5 s empties the magazine and takes the next
        // spare one, so 48 spare falls to 47.
        pistol.bulletsInMag = 1;
        Do("click FPSController SetFire true", "wait 1.5", "click FPSController SetFire false");
        Assert.Equal(47, pistol.bulletsMag);

        // The last round with no spare mag: out of ammo, reloading till a mag comes and is loaded.
        pistol.bulletsInMag = 1;
        pistol.bulletsMag = 0;
        Do("click FPSController SetFire true", "wait 1.5", "click FPSController SetFire false");
        Assert.True(Pc.Ammoout.activeSelf);
        Assert.True(pistol.recharging);
        pistol.bulletsMag = 1;
        Do("click FPSController ReloadCurrentWeapon");
        Assert.False(pistol.recharging);
    }

    [Fact]
    public void GrenadesShotgunsAndSnipersHitAsTheirTypeSays()
    {
        Game(5000);
        // Each list gets two Buy clicks, the first buying and selecting the weapon and the second
        // buying its ammunition. List 1 holds the shotgun and list 4 the sniper, which
        // ChangeWeaponTo 1 reaches below.
        Do("click Shop GenWeaponList 1", "click ShopItem(Clone) Buy", "click ShopItem(Clone) Buy");
        Do("click Shop GenWeaponList 4", "click ShopItem(Clone) Buy", "click ShopItem(Clone) Buy");
        CloseShop();
        // There is one grenade to throw, so the second Throwbomb click must leave bCount at 0
        // rather than below it.
        Pc.bCount = 1;
        Do("spawn Alligator", "spawn Alligator");
        AlligatorBot[] targets = All<AlligatorBot>();
        for (int i = 0; i < 2; i++)
        {
            // Both alligators are stopped and given 1000 health so that the damage can be read
            // exactly; they stand 2 apart at z = 13.
            targets[i].speed = 0;
            targets[i].health = 1000;
            targets[i].transform.position = new Vector3(2 * i, 0, 13);
        }

        Do("click FPSController Throwbomb", "click FPSController Throwbomb", "wait 1.5");
        Assert.Equal(0, Pc.bCount);
        Vector3 blast = Find("Explosion(Clone)").transform.position;
        // Damage is (6 − distance) × 20, truncated to an int. A target 2.5 from the blast takes
        // 3.5 × 20 = 70 and keeps 930. The nearer target must lose more.
        Assert.All(targets, a => Assert.Equal(1000 - (int)((6 - Vector3.Distance(blast, a.transform.position)) * 20), a.health));
        Assert.True(targets[0].health < targets[1].health);

        Do("spawn Bot", "spawn Bot");
        Player[] bots = All<BotController>().Select(b => b.GetComponent<Player>()).ToArray();
        // The bots stand 6 and 10 ahead, with 0.5 sideways between them. One shotgun burst aimed
        // at a Bot(Clone) must hurt both.
        bots[0].transform.position = new Vector3(0, 0, 6);
        bots[1].transform.position = new Vector3(0.5f, 0, 10);
        Do("aim Bot(Clone)", "click FPSController SetFire true", "wait 0.2", "click FPSController SetFire false");
        Assert.All(bots, b => Assert.True(b.health < 100));
        // Each alligator is moved onto a bot so that the same aim reaches it. After a one-second
        // wait, the second burst must take exactly 40 from each.
        for (int i = 0; i < 2; i++) targets[i].transform.position = bots[i].transform.position;
        float[] before = targets.Select(a => a.health).ToArray();
        Do("wait 1", "aim Bot(Clone)", "click FPSController SetFire true", "wait 0.2", "click FPSController SetFire false");
        Assert.Equal(before.Select(h => h - 40), targets.Select(a => a.health));

        // Index 1 is the sniper, bought second in class order. Its beam clone must exist as soon
        // as fire is pressed, with no wait.
        Do("click FPSController ChangeWeaponTo 1", "click FPSController SetFire true");
        Assert.NotNull(Find("SniperBeam(Clone)"));
    }

    [Fact]
    public void TheNextWeaponComesInHandAndTheSniperZooms()
    {
        Game(5000);
        Do("click Shop GenWeaponList 4", "click ShopItem(Clone) Buy", "click ShopItem(Clone) Buy");
        CloseShop();
        // The zoom button shows only while the sniper is in hand: it hides after
        // ChangeWeaponToNext.
        Assert.True(Pc.btnZoom.activeSelf);

        Do("click FPSController ChangeWeaponToNext");
        Assert.Equal(1, Wc.currentWeaponId);
        Assert.True(Wc.weapons[1].isActive && !Wc.weapons[0].isActive);
        Assert.False(Pc.btnZoom.activeSelf);

        Do("click FPSController ChangeWeaponTo 0", "click FPSController ZoomIn");
        // Zooming sets the view to 20 degrees, and the mask ~(1 << 8) has every bit set except bit
        // 8. ZoomOut, clicked on Hands rather than FPSController, gives back 60 and -1, which has
        // all bits set.
        Assert.Equal(20, Camera.main.fieldOfView);
        Assert.Equal(~(1 << 8), Camera.main.cullingMask);
        Assert.True(Pc.zoomUI.activeSelf);

        Do("click Hands ZoomOut");
        Assert.Equal(60, Camera.main.fieldOfView);
        Assert.Equal(-1, Camera.main.cullingMask);
        Assert.False(Pc.zoomUI.activeSelf);
    }

    [Fact]
    public void KillingTheMissionsAlligatorsWinsWithStarsAndReward()
    {
        Game();
        CloseShop();
        KillAlligators(20);

        GameController game = GameController.Instance;
        Assert.True(game.ScreenWin.activeSelf);
        // With every girl alive the reward is 170 and the sprite is Stars3. RuleTests gets 140 and
        // Stars1 after three girls are lost.
        Assert.Equal("170", game.rewardText.text);
        Assert.Equal(170, Pc.money);
        Assert.Equal("Stars3", Get<Image>("Image").sprite.name);
        // MissionDone0 is saved as 1. Ads reads the captured console text and must find exactly
        // one ad by the time the win screen is up.
        Assert.Equal(1, PlayerPrefs.GetInt("MissionDone0"));
        Assert.Equal(1, Ads(output.ToString()));
        Assert.Equal(0, Time.timeScale);

        // NextMissionButton moves MissionManager.Current to 1 and opens the shop again.
        Do("click GameController NextMissionButton");
        Assert.Equal(1, MissionManager.Current);
        Assert.True(Find("SHOP").activeSelf);
    }

    [Fact]
    public void LosingEveryGirlShowsTheLoseScreenAndReplayReloads()
    {
        Game();
        CloseShop();
        // Every girl is killed at once, and 2.5 s pass before the lose screen is read.
        foreach (GirlBot girl in All<GirlBot>()) girl.GetHit(1000);
        Do("wait 2.5");
        Assert.True(GameController.Instance.ScreenLose.activeSelf);
        Assert.Equal(1, Ads(output.ToString()));

        // Replay writes money, set to 70 here, under Score and 49 under w1. The scene then comes
        // back with all five girls and no lose screen.
        Pc.money = 70;
        Do("click GameController Replay");
        Assert.Equal(49, PlayerPrefs.GetInt("w1"));
        Assert.Equal(70, PlayerPrefs.GetInt("Score"));
        Assert.False(GameController.Instance.ScreenLose.activeSelf);
        Assert.Equal(5, All<GirlBot>().Length);
    }

    [Fact]
    public void ThePlayerIsHurtHealedRevivedOnceAndThenLoses()
    {
        Game();
        CloseShop();
        // 100 damage leaves 405 of 500, so 5 did not reach health. HpBar reads 405/500 = 0.81, and
        // ArmorBar reads 0.75.
        Do("click FPSController GetDamage 100", "wait 0.5");
        Assert.Equal(405, Me.health);
        Assert.Equal(0.81f, Get<Image>("HpBar").fillAmount, 3);
        Assert.Equal(0.75f, Get<Image>("ArmorBar").fillAmount, 3);

        // Heal adds 100 (405 becomes 505, above the 500 start), after which HpCount shows x1.
        Do("click FPSController Heal", "wait 0.5");
        Assert.Equal(505, Me.health);
        Assert.Equal("x1", Get<Text>("HpCount").text);

        // The first fatal hit opens the revive screen, plays sndDie and stops time. Ressurect sets
        // health to 100 and time back to 1.
        Do("click FPSController GetDamage 10000");
        Assert.True(GameController.Instance.ScreenRessurect.activeSelf);
        Assert.True(Get<AudioSource>("sndDie").isPlaying);
        Assert.Equal(0, Time.timeScale);
        Do("click FPSController Ressurect");
        Assert.Equal(100, Me.health);
        Assert.False(GameController.Instance.ScreenRessurect.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // The second fatal hit goes straight to the lose screen with one ad. LoseAds then saves
        // the LoseAds key as 1, which the menu tests read.
        Do("click FPSController GetDamage 10000");
        Assert.True(GameController.Instance.ScreenLose.activeSelf);
        Assert.Equal(1, Ads(output.ToString()));
        Do("click FPSController LoseAds");
        Assert.Equal(1, PlayerPrefs.GetInt("LoseAds"));
    }

    [Fact]
    public void WalkingIntoPickupsAndMonstersChangesHealthMoneyAndAmmo()
    {
        // Buying the shotgun takes all 600 passed to Game, so the MoneyCase below adds the 500
        // that money then reads.
        Game(600);
        Do("click Shop GenWeaponList 1", "click ShopItem(Clone) Buy");
        CloseShop();
        // After 100 damage, the health pack brings health to 500, and the pack object no longer
        // exists.
        Do("click FPSController GetDamage 100", "walk HealthPack");
        Assert.Equal(500, Me.health);
        Assert.Null(Find("HealthPack"));

        Do("walk MoneyCase");
        Assert.Equal(500, Pc.money);

        // gunUP leaves 50 spare magazines on weapons[1] and shows Magazine1.
        Do("walk gunUP");
        Assert.Equal(50, Wc.weapons[1].bulletsMag);
        Assert.True(Find("Magazine1").activeSelf);

        // Zombi costs 50 health (500 to 450), and Bos costs 150 (450 to 300).
        Do("walk Zombi");
        Assert.Equal(450, Me.health);
        Do("walk Bos");
        Assert.Equal(300, Me.health);
    }

    [Fact]
    public void PauseAdsCounterAndInfoMessage()
    {
        Game();
        CloseShop();
        // SetPause takes false to pause and true to resume. False stops time, sets Pc.isActive
        // false and hides the look joystick.
        Do("click GameController SetPause false");
        Assert.Equal(0, Time.timeScale);
        Assert.False(Pc.isActive);
        Assert.False(Get<Canvas>("LookJoystick").enabled);
        Do("click GameController SetPause true");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Pc.isActive);
        Assert.True(Get<Canvas>("LookJoystick").enabled);

        // Two AddPauseCounter calls log no ad; the third logs one.
        Do("click GameController AddPauseCounter", "click GameController AddPauseCounter");
        Assert.Equal(0, Ads(output.ToString()));
        Do("click GameController AddPauseCounter");
        Assert.Equal(1, Ads(output.ToString()));

        // The Info object that ShowInfo makes is gone within 3.1 s.
        Do("click GameController ShowInfo");
        Assert.NotNull(Find("Info"));
        Do("wait 3.1");
        Assert.Null(Find("Info"));

        // OpenGameURL writes "Open URL: " and the address to the captured output, so the test
        // reads it there.
        Do("click GameController GetMoney 100", "click GameController OpenGameURL http://game.example");
        Assert.Equal(100, Pc.money);
        Assert.Contains("Open URL: http://game.example", output.ToString());

        // After a fatal hit, resuming sets time running but leaves Pc.isActive false.
        Do("click FPSController GetDamage 10000", "click GameController SetPause true");
        Assert.False(Pc.isActive);
    }

    [Fact]
    public void BotsArePlacedCountedAndRemovedAndThePlaneFliesFiresAndDrops()
    {
        Game();
        CloseShop();
        Do("click GameController MakeBot");
        Player bot = All<BotController>()[0].GetComponent<Player>();
        // MakeBot places the bot 6 from Me's position, to within 0.001.
        Assert.Equal(6, Vector3.Distance(bot.transform.position, Me.transform.position), 3);

        // Each plane fires once when near and hits 60% of the time; the alligators stay where they
        // come, so no mission ends meanwhile.
        for (int i = 0; i < 20 && Me.health == 500; i++)
        {
            Do("spawn Plane");
            for (int frame = 0; frame < 120 && Me.health == 500; frame++)
            {
                foreach (AlligatorBot a in All<AlligatorBot>()) a.speed = 0;
                Do("wait 0.05");
            }
        }
        // The loop stops at the first change in health, so the first damage that landed was
        // between 9 and 19.
        Assert.InRange(Me.health, 500 - 19, 500 - 9);
        Assert.True(Me.painHud.flash > 0);
        // The last plane that fired is kept and every other plane destroyed, so the Plane(Clone)
        // clicks below reach only that one.
        PlainController plane = All<PlainController>().Last(p => p.isFire);
        Assert.True(plane.i > 1);
        foreach (PlainController other in All<PlainController>().Where(p => p != plane)) Destroy(other.gameObject);

        // Its spawn adds two bots, three in all with the MakeBot one, while botNum reads 2, so the
        // MakeBot bot is not counted there.
        Do("click Plane(Clone) spawn");
        Assert.Equal(3, All<BotController>().Length);
        Assert.Equal(2, GameController.Instance.botNum);

        // Killing one Bot(Clone) lowers both counts by one and shows the kill as 1/10.
        Do("click Bot(Clone) GetDamage 1000");
        Assert.Equal(2, All<BotController>().Length);
        Assert.Equal(1, GameController.Instance.botNum);
        Assert.Equal("Kills: 1/10", Get<Text>("Kills1").text);

        // With botNum raised to 3, the next spawn adds no bot, since two remain. A fatal hit then
        // removes the plane and leaves an explosion.
        GameController.Instance.botNum = 3;
        Do("click Plane(Clone) spawn", "click Plane(Clone) GetDamage 1000");
        Assert.Equal(2, All<BotController>().Length);
        Assert.Empty(All<PlainController>());
        Assert.NotNull(Find("Explosion(Clone)"));
    }

    [Fact]
    public void MissionTextsFollowTheMissionFlags()
    {
        Host.Start(0);
        // SetCaptureMod 1, clicked before LoadLevel, makes the level open with Capture set and
        // Time1 fitting its text.
        Do("click MenuManager SetCaptureMod 1", "click Play LoadLevel 1");
        Assert.True(Pc.Capture);
        Assert.True(Get<Text>("Time1").resizeTextForBestFit);

        // Attack shows captured over needed, 2/5. Defence shows need minus now, 5 − 2 = 3, as 3/5,
        // and in Kills2.
        Pc.Capture_attack = true;
        Pc.Capture_need = 5;
        Pc.Capture_now = 2;
        Do("wait 0.5");
        Assert.Equal("Capture: 2/5", Get<Text>("Kills1").text);
        Pc.Capture_attack = false;
        Pc.Capture_defence = true;
        Do("wait 0.5");
        Assert.Equal("Defend: 3/5", Get<Text>("Kills2").text);

        // With survive on, kills show with no target. Time1 shows Best Score: 0 in the same pass
        // that saves maxkill as 4, and destruction shows 1/3.
        Pc.Capture = false;
        Pc.survive = true;
        Pc.mission_Kills = 4;
        Pc.missionFlag_ObjectDestruction = true;
        Pc.missionFlag_ObjectDestructionNeed = 3;
        Pc.ObjectDestruction = 1;
        Do("wait 0.5");
        Assert.Equal("Kills: 4", Get<Text>("Kills1").text);
        Assert.Equal("Best Score: 0", Get<Text>("Time1").text);
        Assert.Equal(4, PlayerPrefs.GetInt("maxkill"));
        Assert.Equal("Destroyed: 1/3", Get<Text>("Destroy1").text);

        Pc.survive = false;
        Pc.missionFlag_Timer = true;
        // mission_Timer is in seconds with the seconds padded to two digits: 125 shows as 2:05 in
        // Time2, and 59 as 0:59 in Time1.
        Pc.mission_Timer = 125;
        Do("wait 0.5");
        Assert.Equal("Time: 2:05", Get<Text>("Time2").text);
        Pc.mission_Timer = 59;
        Do("wait 0.5");
        Assert.Equal("Time: 0:59", Get<Text>("Time1").text);
    }

    [Fact]
    public void GameManagerKeepsStateStarsAndTheMoneyEarnedAcrossScenes()
    {
        Game();
        GameManager manager = Get<GameManager>("GameManager");
        // ChangeState Pause sets gameState and stops time.
        Do("click GameManager ChangeState Pause");
        Assert.Equal(GameManager.GameState.Pause, manager.gameState);
        Assert.Equal(0, Time.timeScale);

        // Star 2 at LevelCurrent 2 saves lvl2 as 2, while the win sprite reads Star3, one above
        // the stars.
        manager.playerInfo.LevelCurrent = 2;
        manager.playerInfo.Star = 2;
        Do("click GameManager Win");
        Assert.Equal(2, PlayerPrefs.GetInt("lvl2"));
        Assert.Equal("Star3", manager.screenWin.transform.Find("Image").GetComponent<Image>().sprite.name);

        Do("click GameManager Lose");
        Assert.True(manager.screenLose.activeSelf);
        Assert.False(manager.screenGame.activeSelf);

        // LevelRestart keeps the 500 from one GiveMeMoney and LevelCurrent 2. After a second
        // GiveMeMoney, the menu shows 1000.
        Do("click Shop GiveMeMoney", "click GameManager LevelRestart");
        Assert.Equal("500", Get<Text>("Score1").text);
        Assert.Equal(2, Get<GameManager>("GameManager").playerInfo.LevelCurrent);

        Do("click Shop GiveMeMoney", "click GameManager LoadMenu");
        Assert.Equal("1000", Get<Text>("ScoreText").text);
        // LoadMenu saves the current level, 2, as LevelEnded and sets time back to 1.
        Assert.Equal(2, PlayerPrefs.GetInt("LevelEnded"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheMenuShowsAdsLocationsAndTheLevelMenuOnceThenLoadsTheGame()
    {
        // These prefs, set before Game, take effect when LoadMenulLevel opens the menu. LoseAds 1
        // gives one ad and is then cleared to 0, and LocationHave1 shows Buybtn[0] but neither
        // Buybtn[1] nor CloseImage[1].
        PlayerPrefs.SetInt("LoseAds", 1);
        PlayerPrefs.SetInt("LocationHave1", 1);
        Game();
        Do("click GameManager LoadMenulLevel");

        Assert.Equal(1, Ads(output.ToString()));
        Assert.Equal(0, PlayerPrefs.GetInt("LoseAds"));
        MenuManager menu = Get<MenuManager>("MenuManager");
        Assert.True(menu.Buybtn[0].activeSelf);
        Assert.False(menu.Buybtn[1].activeSelf || menu.CloseImage[1].activeSelf);
        Assert.True(menu.LevelMenu.gameObject.activeSelf);
        Assert.False(menu.MainMenu.gameObject.activeSelf);

        // Level1's LoadLevel 1 enters the game, which the existence of GameController.Instance
        // shows.
        Do("click MenuManager OpenGameURL http://menu.example", "click Level1 LoadLevel 1");
        Assert.Contains("Open URL: http://menu.example", output.ToString());
        Assert.NotNull(GameController.Instance);

        // Coming back through LoadMenu shows the main menu, and no LevelMenu object exists any
        // more.
        Do("click GameManager LoadMenu");
        Assert.True(Get<MenuManager>("MenuManager").MainMenu.gameObject.activeSelf);
        Assert.Null(Find("LevelMenu"));
    }

    [Fact]
    public void SmallScenePartsHideCopySpinSoundAndSpawn()
    {
        Game();
        // Ammoout, shown here by hand, hides within 2.2 s.
        Pc.Ammoout.SetActive(true);
        Do("wait 2.2");
        Assert.False(Pc.Ammoout.activeSelf);

        Assert.Single(All<Transform>(), t => t.name == "Fx(Clone)");

        // Outfit dresses the Mannequin (red top, hat hidden) and stands it at (10, 0, 10).
        // ChandeMaterial Gold sets the Wardrobe's meshObj material.
        Do("click Wardrobe ChangeAllMaterial Outfit");
        Assert.Equal("Red", Find("Mannequin").transform.Find("Top").GetComponent<SkinnedMeshRenderer>().material.name);
        Assert.False(Find("Mannequin").transform.Find("Hat").gameObject.activeSelf);
        Assert.Equal(new Vector3(10, 0, 10), Find("Mannequin").transform.position);
        Do("click Wardrobe ChandeMaterial Gold");
        Assert.Equal("Gold", Get<MaterialChanger>("Wardrobe").meshObj.material.name);

        // The sound, the turn and the height are read while the shop is open. After closing and
        // 1.1 s, a clip from the sounds list plays and the health pack has both turned and moved
        // up or down.
        AudioSource sound = Get<AudioSource>("RandomSound");
        Assert.False(sound.isPlaying);
        Transform pack = Find("HealthPack").transform;
        Vector3 position = pack.position;
        float turn = pack.eulerAngles.y;
        CloseShop();
        Do("wait 1.1");
        Assert.True(sound.isPlaying);
        Assert.Contains(sound.clip, Get<RandomSound>("RandomSound").sounds);
        Assert.NotEqual(turn, pack.eulerAngles.y);
        Assert.NotEqual(position.y, pack.position.y);
    }
}
