/*
 * Checks the limits around each feature: cooldowns, mana costs, caps, scene and contact
 * conditions, spawn limits and attack reach. Most tests expect a command to change nothing, or a
 * value to stop at a bound, so each pins down one branch.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The rules and branches that the gameplay rests on.
public class RuleTests : Scene
{
    [Fact]
    public void CooldownsAndManaRefuseAttacksAndSkills()
    {
        // At 0.02 seconds the attack and both skills are all refused.
        Play("run 0.02", "send Player Attack", "send Player Skill1T", "send Player Skill2T");
        Assert.False(Anim("Player", "isAttack"));
        Assert.False(P.AttackTrigger.enabled);
        Assert.Equal(50, P.Lan);
        Assert.Null(GameObject.Find("skill2(Clone)"));
        // The first fire skill leaves 33; a second one 1.5 seconds later is refused, another after
        // 1.6 more seconds leaves 16, and with 16 under a third of 50 the last is refused.
        Play("run 1.1", "send Player Skill2T", "run 1.5", "send Player Skill2T");
        Assert.Equal(33, P.Lan);
        Play("run 1.6", "send Player Skill2T", "run 0.02");
        Assert.Equal(16, P.Lan);
        Play("run 3.1", "send Player Skill2T");
        Assert.Equal(16, P.Lan);
        // 9 mana is under the 10 that the dash costs.
        P.Lan = 9;
        Play("send Player Skill1T");
        Assert.Equal(9, P.Lan);
        Assert.False(P.wudi);
    }

    [Fact]
    public void WudiBlocksDamage()
    {
        // While wudi is set, Ishitmowangattack leaves stamina at 100; once the dash is over it
        // takes 500.
        Play("run 1.1", "send Player Skill1T", "send Player Ishitmowangattack");
        Assert.Equal(100, P.BasicStamina);
        Play("run 0.6", "send Player Ishitmowangattack");
        Assert.Equal(-400, P.BasicStamina);
    }

    [Fact]
    public void StaminaComesBackBySteps()
    {
        // With STAMax 400 stamina reaches 104 in 1.04 seconds; in a rebuilt scene with STAMax 101
        // it stops at 101.
        P.STAMax = 400;
        Play("run 1.04");
        Assert.Equal(104, P.BasicStamina);
        Program.Build(1);
        P.STAMax = 101;
        Play("run 1.04");
        Assert.Equal(101, P.BasicStamina);
        Play("run 1.04");
        Assert.Equal(101, P.BasicStamina);
    }

    [Fact]
    public void MeleeManaStopsShortOfLanMaxAndGrowsWithIt()
    {
        // At 49 of 50 a gain of 2 would pass LanMax, and Lan stays at 49 instead of being clamped
        // to 50; with LanMax 300 a hit gives 3.
        P.Lan = 49;
        Play("run 0.02", "send Hushen OnTriggerEnter2D Player");
        Assert.Equal(49, P.Lan);
        P.LanMax = 300;
        P.Lan = 100;
        Play("send Hushen OnTriggerEnter2D Player");
        Assert.Equal(103, P.Lan);
    }

    [Fact]
    public void DefeatAtBaseKeepsMaximaAndMana()
    {
        // At the base maxima of 100 and 50, defeat changes neither, nor Lan.
        P.Lan = 20;
        Play("run 0.02", "send Player Ishitmowangattack", "run 0.02");
        Assert.Equal(100, P.STAMax);
        Assert.Equal(50, P.LanMax);
        Assert.Equal(20, P.Lan);
    }

    [Fact]
    public void SpawningStopsPastTwentyAndBringsElitesInSceneNine()
    {
        // 21 placeholder children keep the spawner from adding any enemy for six seconds.
        for (int i = 0; i < 21; i++)
        {
            new GameObject("enemy").transform.parent = GameObject.Find("Enemy").transform;
        }
        Play("run 6");
        Assert.Equal(21, GameObject.Find("Enemy").transform.childCount);
        // Rebuilt in scene nine, the first spawn is an elite and no slime appears.
        Program.Build(9);
        Play("run 5.1");
        Assert.NotNull(GameObject.Find("jingying(Clone)"));
        Assert.Null(GameObject.Find("Slime(Clone)"));
    }

    [Fact]
    public void SceneDoorNeedsSceneEightAndContact()
    {
        // In scene one neither contact with K nor the Box1 event requests a scene.
        Play("run 0.02", "send Box01 OnTriggerEnter2D Player", "press K", "run 0.02", "send Box01 Box1");
        Assert.Null(SceneManager.requested);
        Program.Build(8);
        Play("run 0.02", "press K", "run 0.02", "send Box01 Box1");
        // In scene eight, K without contact, or after OnTriggerExit2D, requests nothing and leaves
        // Loading hidden.
        Play("send Box01 OnTriggerEnter2D Player", "send Box01 OnTriggerExit2D Player", "press K", "run 0.02");
        Assert.Null(SceneManager.requested);
        Assert.False(Of<SpriteRenderer>("Loading").enabled);
    }

    [Fact]
    public void AttackEffectsStartOverAfterOneSecond()
    {
        // A gap over one second makes the third J start over at is1 instead of is3.
        Play("press J", "run 0.02", "press J", "run 1.1", "press J", "run 0.02");
        Assert.True(Anim("Effect", "is1"));
        Assert.False(Anim("Effect", "is3"));
    }

    [Fact]
    public void AttackEventsHurtOnlyWithinTheirReach()
    {
        var events = new (string enemy, string name, float reach)[]
        {
            ("Slime(Clone)", "Slimehit", 1), ("Shuizhiling(Clone)", "ShuiEhit", 1), ("jingying(Clone)", "Jingyinghit", 2),
            ("Hushen", "Hushenattack", 1), ("Hushen", "Hushenskill", 3),
            ("Chijiao", "Chijiaoattack", 3), ("Chijiao", "Chijiaoskill1", 3), ("Chijiao", "Chijiaoskill2", 3),
            ("Moying", "Moyingattack", 2.7f), ("Moying", "Moyingskill1", 3), ("Moying", "Moyingskill2", 3),
            ("Mowang", "Mowangattack", 4), ("Mowang", "Mowangskill1", 6),
        };
        foreach (var e in events)
        {
            foreach (float d in new[] { e.reach - 0.05f, e.reach + 0.05f })
            {
                // Each distance gets a fresh scene, so stamina starts at 100, and the three enemy
                // prefabs are made by hand to avoid waiting for the spawner.
                Program.Build(1);
                foreach (string prefab in new[] { "Slime", "Shuizhiling", "jingying" })
                {
                    Object.Instantiate(Resources.Load("Prefabs/Enemy/" + prefab));
                }
                Play("run 0.02");
                Beside(e.enemy, d);
                Play("send " + e.enemy + " " + e.name);
                // < binds tighter than ==, so this checks that damage happens just when d is
                // inside the reach: Mowangskill1 hurts at 5.95 and not at 6.05.
                Assert.True(d < e.reach == P.BasicStamina < 100, e.name + " at " + d);
            }
        }
    }
}
