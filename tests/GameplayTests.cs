/*
 * Plays each feature of the game through text commands, starting from the scene that the Scene
 * base class builds before every test. Play hands lines such as "hold D", "run 1" or "send Player
 * Attack" to Program.Do in order, and the assertions then read components found by name, with the
 * player reached through P. Each expectation rests on the seconds played between commands, so
 * changing a duration in a command can move the point where an assertion holds. Slay and Kill are
 * shared finishing steps for the enemy and boss tests.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One test for each thing the game does, played through the example's scene.
public class GameplayTests : Scene
{
    [Fact]
    public void WalkAndSpeed()
    {
        // Holding D for one second is expected to carry the player 9 units to the right, with the
        // animator's speed parameter at 1 while moving.
        Play("hold D", "run 1", "release D");
        Assert.Equal(9, P.transform.position.x, 2);
        Assert.Equal(1, Of<Animator>("Player").GetFloat("speed"));
        // With islB sent, N turns the player round: half a second back brings x to 0 and
        // localScale.x to -1, and after nolB the speed parameter reads 0 within one frame.
        Play("send Player islB", "press N", "run 0.5", "send Player nolB", "run 0.02");
        Assert.Equal(0, P.transform.position.x, 2);
        Assert.Equal(-1, P.transform.localScale.x);
        Assert.Equal(0, Of<Animator>("Player").GetFloat("speed"));
        // M, B and R each set speedM by the next frame, to 3, 9 and 1 in turn.
        foreach ((string key, float speed) in new[] { ("M", 3f), ("B", 9f), ("R", 1f) })
        {
            Play("press " + key, "run 0.02");
            Assert.Equal(speed, P.speedM);
        }
    }

    [Fact]
    public void Attack()
    {
        // The 1.1 seconds first are needed because an attack right after the start is refused (see
        // RuleTests).
        Play("run 1.1", "send Player Attack", "run 0.06");
        Assert.True(Anim("Player", "isAttack"));
        Assert.True(P.AttackTrigger.enabled);
        Assert.Equal("sou", Of<AudioSource>("Player").lastClip.name);
        // By 0.46 seconds the trigger collider is off while isAttack still holds, and by 0.56
        // seconds isAttack is cleared too.
        Play("run 0.4");
        Assert.True(Anim("Player", "isAttack"));
        Assert.False(P.AttackTrigger.enabled);
        Play("run 0.1");
        Assert.False(Anim("Player", "isAttack"));
    }

    [Fact]
    public void Dash()
    {
        // The dash takes 10 of the 50 mana, sets wudi and shows attackx in red.
        Play("run 1.1", "send Player Skill1T");
        Assert.Equal(40, P.Lan);
        Assert.True(P.wudi);
        Assert.True(Anim("Player", "isskill1"));
        Assert.Equal(Color.red, Of<SpriteRenderer>("attackx").color);
        Assert.True(Of<SpriteRenderer>("attackx").enabled);
        // Within 0.6 seconds the dash has ended between 3.9 and 4.5 units along, with wudi,
        // isskill1 and attackx all off again.
        Play("run 0.6");
        Assert.InRange(P.transform.position.x, 3.9f, 4.5f);
        Assert.False(P.wudi);
        Assert.False(Anim("Player", "isskill1"));
        Assert.False(Of<SpriteRenderer>("attackx").enabled);
    }

    [Fact]
    public void FireSkill()
    {
        // The fire skill costs a third of 50 mana and its clone appears at the player's x.
        Play("run 1.1", "send Player Skill2T");
        Assert.Equal(50 - 50f / 3, P.Lan);
        GameObject fire = GameObject.Find("skill2(Clone)");
        Assert.Equal(P.transform.position.x, fire.transform.position.x);
        // The clone is more than 5 units ahead after half a second and hidden by 1.06 seconds, yet
        // still in Engine.objects until it is destroyed by 1.26 seconds.
        Play("run 0.5");
        Assert.True(fire.transform.position.x > P.transform.position.x + 5);
        Play("run 0.56");
        Assert.False(fire.GetComponent<SpriteRenderer>().enabled);
        Assert.Contains(fire, Engine.objects);
        Play("run 0.2");
        Assert.DoesNotContain(fire, Engine.objects);
    }

    [Fact]
    public void StaminaAndManaHud()
    {
        // Ishitjingying halves stamina: the bar reads 0.5 and the text "50 " with its trailing
        // space, against "/ 100". Mana stays full at 50 of 50, and one second later stamina reads
        // 51.
        Play("run 0.02", "send Player Ishitjingying", "run 0.02");
        Assert.Equal(0.5f, Of<Image>("PlayerBl").fillAmount);
        Assert.Equal("50 ", Of<Text>("PlayerBlText").text);
        Assert.Equal("/ 100", Of<Text>("PlayerBlTextM").text);
        Assert.Equal(1, Of<Image>("Playerl").fillAmount);
        Assert.Equal("50 ", Of<Text>("PlayerlText").text);
        Assert.Equal("/ 50", Of<Text>("PlayerlTextM").text);
        Play("run 1");
        Assert.Equal("51 ", Of<Text>("PlayerBlText").text);
    }

    [Fact]
    public void KnapsackPanel()
    {
        // After Q the knapsack holds exactly one item, with a value from 1 to 94, and each Tab
        // toggles the panel's alpha between 1 and 0.
        Play("press Q", "run 0.02", "press Tab", "run 0.02");
        Assert.InRange(Assert.Single(Knapsack.Instance.items), 1, 94);
        Assert.Equal(1, Of<CanvasGroup>("Knapsack").alpha);
        Play("press Tab", "run 0.02");
        Assert.Equal(0, Of<CanvasGroup>("Knapsack").alpha);
    }

    [Fact]
    public void BeingHit()
    {
        // Beside with 0 puts the player on the boss's own x. Hushenattack takes 20 of 100 stamina,
        // and Chijiaoattack a further 88, which leaves stamina below zero.
        Beside("Hushen", 0);
        Play("send Hushen Hushenattack");
        Assert.Equal(80, P.BasicStamina);
        Beside("Chijiao", 0);
        Play("send Chijiao Chijiaoattack");
        Assert.Equal(-8, P.BasicStamina);
    }

    [Fact]
    public void Defeat()
    {
        // Raising the maxima above the base 100 and 50 is what makes defeat cut them, here from
        // 160 to 130 and from 80 to 65.
        P.STAMax = 160;
        P.LanMax = 80;
        // The defeat leaves stamina at 10, requests Scene3, sets SceneName to 3, moves the player
        // to x 83 and refills Lan to the new LanMax.
        Play("run 0.02", "send Player Ishitmowangattack", "run 0.02");
        Assert.Equal(10, P.BasicStamina);
        Assert.Equal("Scene3", SceneManager.requested);
        Assert.Equal(3, Of<Boxleft>("boxleft").SceneName);
        Assert.Equal(new Vector3(83, 0, 0), P.transform.position);
        Assert.True(Of<Text>("zhongshang").enabled);
        Assert.Equal(130, P.STAMax);
        Assert.Equal(65, P.LanMax);
        Assert.Equal(65, P.Lan);
        // The zhongshang text is hidden again within 3.1 seconds.
        Play("run 3.1");
        Assert.False(Of<Text>("zhongshang").enabled);
    }

    [Fact]
    public void ManaFromMelee()
    {
        // One melee hit on Hushen gives 2 mana while LanMax is 50.
        P.Lan = 10;
        Play("run 0.02", "send Hushen OnTriggerEnter2D Player");
        Assert.Equal(12, P.Lan);
    }

    [Fact]
    public void Spawning()
    {
        // Enemies spawn as children of Enemy: none by 4.9 seconds, one slime or water spirit by
        // 5.1 seconds and three by 7.1 seconds.
        Transform enemies = GameObject.Find("Enemy").transform;
        Play("run 4.9");
        Assert.Equal(0, enemies.childCount);
        Play("run 0.2");
        Assert.Equal(1, enemies.childCount);
        Assert.True(GameObject.Find("Slime(Clone)") != null || GameObject.Find("Shuizhiling(Clone)") != null);
        Play("run 2");
        Assert.Equal(3, enemies.childCount);
    }

    // Melee hits until the enemy dies, with Random seeded for its drop: a second later STAMax and
    // LanMax have grown by the reward once, and two seconds after death it is gone.
    static void Slay(GameObject enemy, int hits, int seed, float reward)
    {
        // Each trigger sent with Player as the other object counts as one melee hit.
        for (int i = 0; i < hits; i++)
        {
            Play("send " + enemy.name + " OnTriggerEnter2D Player");
        }
        // The seed is set just before the death, so the drop, and with it the BaoshiManager flag
        // that callers assert, follows from it.
        UnityEngine.Random.InitState(seed);
        Play("run 1");
        Assert.Equal(100 + reward, P.STAMax);
        Assert.Equal(50 + reward, P.LanMax);
        // 2.1 seconds after the last hit the enemy must be gone.
        Play("run 1.1");
        Assert.DoesNotContain(enemy, Engine.objects);
    }

    [Fact]
    public void SlimeEnemy()
    {
        // Spawn waits up to 30 seconds, then the slime has to move on its own within 10.
        GameObject slime = Spawn("Slime(Clone)");
        float x = slime.transform.position.x;
        Assert.True(Until(() => slime.transform.position.x != x, 10));
        // A hit from 5 units away lands, and two seconds later the slime has closed to within 4.5
        // units.
        Beside("Slime(Clone)", 5);
        Play("send Slime(Clone) OnTriggerEnter2D Player");
        // One hit leaves Hp at 80, and Slay adds four more.
        Assert.Equal(80, Field(slime.GetComponent<Slime>(), "Hp"));
        Assert.True(Anim("Slime(Clone)", "ishit"));
        Play("run 2");
        Assert.InRange(slime.GetComponent<Slime>().dis, 0, 4.5f);
        Beside("Slime(Clone)", 0);
        // Standing on the slime makes it attack within five seconds, and Slimehit takes 5 stamina.
        Assert.True(Until(() => Anim("Slime(Clone)", "isattack"), 5));
        Play("send Slime(Clone) Slimehit");
        Assert.Equal(95, P.BasicStamina);
        Slay(slime, 4, 280, 1);
        Assert.True(slime.GetComponent<Animator>().GetBool("isdie"));
        Assert.True(Of<BaoshiManager>("BaoshiT").Qingbaoshi);
    }

    [Fact]
    public void WaterSpiritEnemy()
    {
        GameObject spirit = Spawn("Shuizhiling(Clone)");
        Beside("Shuizhiling(Clone)", 0);
        // ShuiEhit takes 20 stamina, and Slay then needs five hits.
        Play("send Shuizhiling(Clone) ShuiEhit");
        Assert.Equal(80, P.BasicStamina);
        Slay(spirit, 5, 1, 1);
        Assert.True(spirit.GetComponent<Animator>().GetBool("isdie"));
    }

    [Fact]
    public void EliteEnemy()
    {
        // Elites appear only in scene nine (see RuleTests).
        Program.Build(9);
        GameObject elite = Spawn("jingying(Clone)");
        Play("send jingying(Clone) OnTriggerEnter2D Player");
        // One hit leaves 960 Hp; Jingyinghit from 1.9 units takes 50 stamina; Slay adds 24 hits
        // and expects a reward of 10, so STAMax 110 and LanMax 60.
        Assert.Equal(960, Field(elite.GetComponent<Jingying>(), "Hp"));
        Beside("jingying(Clone)", 1.9f);
        Play("send jingying(Clone) Jingyinghit");
        Assert.Equal(50, P.BasicStamina);
        Slay(elite, 24, 35, 10);
        Assert.True(Of<BaoshiManager>("BaoshiT").Huangbaoshi);
    }

    // Sets LanMax to the boss's Hp, so that one fire skill on it ends the fight.
    static void Kill(string boss, int hp)
    {
        P.LanMax = hp;
        P.Lan = hp;
        // The second of play clears the skill cooldown, and the boss trigger is sent by hand with
        // the fire clone as the other object.
        Play("run 1", "send Player Skill2T", "send " + boss + " OnTriggerEnter2D skill2(Clone)", "run 0.02");
    }

    [Fact]
    public void BossHushen()
    {
        // One melee hit leaves Hushen at 4990 of 5000, stops the SceneM music and plays guang.
        Play("run 0.02", "send Hushen OnTriggerEnter2D Player", "run 0.02");
        Assert.Equal(4990f / 5000, Of<Image>("HushenBlood").fillAmount);
        Assert.Equal("4990", Of<Text>("HushenBloodText").text);
        Assert.False(Of<AudioSource>("SceneM").isPlaying);
        Assert.Equal("guang", Of<AudioSource>("Hushen").lastClip.name);
        Transform hushen = GameObject.Find("Hushen").transform;
        // Hushen then closes in until it stands on the player's x.
        Assert.True(Until(() => hushen.position.x == P.transform.position.x, 5));
        Beside("Hushen", 0);
        Assert.True(Until(() => Anim("Hushen", "isattack") || Anim("Hushen", "isskill1"), 5));
        // Its death restarts SceneM and sets Lanbaoshi, and 5.1 seconds later SceneM has played
        // sc.
        Kill("Hushen", 5000);
        Assert.True(Anim("Hushen", "isdie"));
        Assert.True(Of<AudioSource>("SceneM").isPlaying);
        Assert.True(Of<BaoshiManager>("BaoshiT").Lanbaoshi);
        Play("run 5.1");
        Assert.Equal("sc", Of<AudioSource>("SceneM").lastClip.name);
    }

    [Fact]
    public void BossChijiao()
    {
        // After 1.1 seconds all eight Snow renderers are red and stamina has dropped; standing at
        // Chijiao turns Snow8 white again.
        Play("run 0.02", "send Chijiao OnTriggerEnter2D Player", "run 1.1");
        Assert.Equal(7990f / 8000, Of<Image>("ChijiaoBlood").fillAmount);
        Assert.Equal("7990", Of<Text>("ChijiaoBloodText").text);
        for (int i = 1; i <= 8; i++)
        {
            Assert.Equal(Color.red, Of<SpriteRenderer>("Snow" + i).color);
        }
        Assert.True(P.BasicStamina < 100);
        Beside("Chijiao", 0);
        Assert.Equal(Color.white, Of<SpriteRenderer>("Snow8").color);
        Assert.True(Until(() => Anim("Chijiao", "isattack") || Anim("Chijiao", "isskill1") || Anim("Chijiao", "isskill2"), 5));
        Kill("Chijiao", 8000);
        Assert.True(Of<BaoshiManager>("BaoshiT").Hongbaoshi);
    }

    [Fact]
    public void BossMoying()
    {
        // Within one second Moying has moved left of x 28.6 with isskill3 set.
        Play("run 0.02", "send Moying OnTriggerEnter2D Player", "run 1");
        Assert.Equal(4990f / 5000, Of<Image>("MoyingBlood").fillAmount);
        Assert.True(GameObject.Find("Moying").transform.position.x < 30 - 1.4f);
        Assert.True(Anim("Moying", "isskill3"));
        Beside("Moying", 0);
        Assert.True(Until(() => Anim("Moying", "isattack") || Anim("Moying", "isskill1") || Anim("Moying", "isskill2"), 5));
        Kill("Moying", 5000);
        Assert.True(Anim("Moying", "isdie"));
        Assert.True(Of<BaoshiManager>("BaoshiT").Chengbaoshi);
    }

    [Fact]
    public void BossMowang()
    {
        Play("run 0.02", "send Mowang OnTriggerEnter2D Player", "run 0.02");
        Assert.Equal(4980f / 5000, Of<Image>("MowangBlood").fillAmount);
        Transform mowang = GameObject.Find("Mowang").transform;
        float x = mowang.position.x;
        // ATXT and ATXF bracket a move of 1.8 units to the left over 0.4 seconds.
        Play("send Mowang ATXT", "run 0.2", "send Mowang ATXF", "run 0.2");
        Assert.Equal(x - 1.8f, mowang.position.x, 2);
        Assert.True(Until(() => mowang.position.x == P.transform.position.x, 5));
        Assert.True(Until(() => Anim("Mowang", "isattack"), 1));
        Kill("Mowang", 5000);
        // After Mowang falls, zuihouyidao is shown at alpha 1.
        Assert.Equal(1, Of<CanvasGroup>("zuihouyidao").alpha);
    }

    [Fact]
    public void SceneDoor()
    {
        // In scene eight the Loading object follows the player's x; contact with Box01 followed by
        // K shows it, requests Scene5 and sets SceneName to 5.
        Program.Build(8);
        Play("hold D", "run 0.5", "release D");
        Assert.Equal(P.transform.position.x, GameObject.Find("Loading").transform.position.x);
        Play("send Box01 OnTriggerEnter2D Player", "press K", "run 0.02");
        Assert.True(Of<SpriteRenderer>("Loading").enabled);
        Assert.Equal("Scene5", SceneManager.requested);
        Assert.Equal(5, Of<Boxleft>("boxleft").SceneName);
        // One frame later the Canvas is off and the player sits at (-7, -1, 1); after 1.1 seconds
        // Loading is hidden and the Canvas shown again.
        Play("run 0.02");
        Assert.False(Of<Canvas>("Canvas").enabled);
        Assert.Equal(new Vector3(-7, -1, 1), P.transform.position);
        Play("run 1.1");
        Assert.False(Of<SpriteRenderer>("Loading").enabled);
        Assert.True(Of<Canvas>("Canvas").enabled);
    }

    [Fact]
    public void ParallaxBackground()
    {
        // The camera catches up to x 9, and the background sits at 9 × 6 / 8 + 25 = 31.75.
        Play("hold D", "run 1", "release D", "run 0.04");
        float camera = Camera.main.transform.position.x;
        Assert.Equal(9, camera, 2);
        Assert.Equal(camera * 6 / 8 + 25, GameObject.Find("Background").transform.position.x);
    }

    [Fact]
    public void AttackEffects()
    {
        // J presses 0.24 seconds apart step Effect through is1 to is4, and each flag clears within
        // 0.22 seconds.
        foreach (string effect in new[] { "is1", "is2", "is3", "is4" })
        {
            Play("press J", "run 0.02");
            Assert.True(Anim("Effect", effect));
            Play("run 0.22");
            Assert.False(Anim("Effect", effect));
        }
    }
}
