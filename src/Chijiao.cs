/*
 * Drives a boss fight against the object tagged Player. The boss stays idle at full health. Once
 * it is first damaged, it plays an intro sound and each frame switches between a ranged mode and a
 * melee mode based on its distance to the player. In ranged mode the eight Snow sprites turn red
 * and the player is hit each time a 1-second timer fills. In melee mode the sprites turn white and
 * a random attack animation starts at most every few seconds. Damage comes only from trigger
 * contacts. On death the scene music is restored once and BaoshiManager's Hongbaoshi flag is
 * raised.
 */
using UnityEngine;
using UnityEngine.UI;

public class Chijiao : MonoBehaviour
{
    Player player;
    /// <summary>
    /// Animator whose bools isattack, isskill1, isskill2 and isskill3 are set here; each attack
    /// bool is cleared by a delayed call so the animation fires once.
    /// </summary>
    public Animator ani;
    /// <summary>
    /// Attack timer in seconds, advanced by Update only after the boss has taken damage, and reset
    /// when a melee roll check or a ranged hit happens.
    /// </summary>
    public float tim;
    /// <summary>
    /// Player x position recorded on each active frame; walkt moves the boss to it.
    /// </summary>
    float xP;
    Vector3 knockTo;
    /// <summary>
    /// Distance to the player from the latest Update, also read by Chijiaoattack, Chijiaoskill1 and
    /// Chijiaoskill2 to decide whether a hit lands.
    /// </summary>
    float dis;
    public AudioClip guang;
    public AudioClip hua;
    public AudioClip sc;
    public AudioClip ao;
    AudioSource source;

    /// <summary>
    /// Int health, lowered only in OnTriggerEnter2D and never clamped, so it can end below zero.
    /// </summary>
    private int Hp = 8000;//血量
    /// <summary>
    /// Seconds until the next melee roll is allowed; it counts down on every active frame, even out
    /// of melee range, so the first close frame after a long gap can roll at once.
    /// </summary>
    private float delay = 1; //延时
    private float choice = 3;//随机判断
    /// <summary>
    /// Makes PlayA's intro sound play only on the first damaged frame.
    /// </summary>
    bool themeToStart = true;
    /// <summary>
    /// Keeps DieMuisc to one call, even though the death branch repeats every frame.
    /// </summary>
    bool themeToEnd = true;
    /// <summary>
    /// Public, so it can be preset false to skip the delayed sc clip in DieMuisc.
    /// </summary>
    public bool Smusic = true;
    private int HpMax = 8000;

    void Start()
    {
        source = GetComponent<AudioSource>();
        // Caches the Player component, which Update dereferences every frame, so a Player-tagged
        // object carrying that component must exist when Start runs.
        player = GameObject.FindWithTag("Player").GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        // Hp is an int, so this holds once Hp reaches 0 or below.
        if (Hp <= 0.1f)
        {
            // This branch runs on every frame after death, so the ranged visuals are forced off
            // and the Hongbaoshi flag is set again each frame.
            ani.SetBool("isskill3", false);
            GameObject.Find("Snow1").GetComponent<SpriteRenderer>().color = Color.white;
            GameObject.Find("Snow2").GetComponent<SpriteRenderer>().color = Color.white;
            GameObject.Find("Snow3").GetComponent<SpriteRenderer>().color = Color.white;
            GameObject.Find("Snow4").GetComponent<SpriteRenderer>().color = Color.white;
            GameObject.Find("Snow5").GetComponent<SpriteRenderer>().color = Color.white;
            GameObject.Find("Snow6").GetComponent<SpriteRenderer>().color = Color.white;
            GameObject.Find("Snow7").GetComponent<SpriteRenderer>().color = Color.white;
            GameObject.Find("Snow8").GetComponent<SpriteRenderer>().color = Color.white;
            GetComponent<SpriteRenderer>().color = Color.red;
            if (themeToEnd)
            {
                DieMuisc();
                themeToEnd = false;
            }
            
            GameObject.Find("BaoshiT").GetComponent<BaoshiManager>().Hongbaoshi = true;

        }
        else
        {
            // Example: Hp 6000 of 8000 gives a fill of 0.75; the float cast stops the integer
            // division from truncating to 0.
            GameObject.Find("ChijiaoBlood").GetComponent<Image>().fillAmount = (float)Hp / HpMax;
            GameObject.Find("ChijiaoBloodText").GetComponent<Text>().text = Hp.ToString();

            dis = Vector2.Distance(transform.position, player.transform.position);
            // At full health nothing but the UI refresh happens, so the fight begins with the
            // first hit.
            if (Hp == HpMax) { return; }
            if (Hp != HpMax)
            {
                PlayA();
                xP = GameObject.Find("Player").GetComponent<Transform>().position.x;
                tim += Time.deltaTime;
                // While the player's stamina is 0 or less the boss stops attacking, though tim
                // keeps growing.
                if (player.BasicStamina <= 0)
                {
                    return;
                }
                //随机时间  随机攻击
                delay -= Time.deltaTime;
                
                    if (dis <= 2)
                {
                    ani.SetBool("isskill3", false);
                    GameObject.Find("Snow1").GetComponent<SpriteRenderer>().color = Color.white;
                    GameObject.Find("Snow2").GetComponent<SpriteRenderer>().color = Color.white;
                    GameObject.Find("Snow3").GetComponent<SpriteRenderer>().color = Color.white;
                    GameObject.Find("Snow4").GetComponent<SpriteRenderer>().color = Color.white;
                    GameObject.Find("Snow5").GetComponent<SpriteRenderer>().color = Color.white;
                    GameObject.Find("Snow6").GetComponent<SpriteRenderer>().color = Color.white;
                    GameObject.Find("Snow7").GetComponent<SpriteRenderer>().color = Color.white;
                    GameObject.Find("Snow8").GetComponent<SpriteRenderer>().color = Color.white;
                    // A melee attack needs at least 2 seconds on tim and the 4-second delay to
                    // have run out.
                    if (tim >= 2.0)
                    {
                            if (delay <= 0)
                        {
                            // Integer Random.Range excludes the upper bound, so choice is 1 to 4.
                            // Values 1 and 2 both give the basic attack, so it gets half of all
                            // rolls; 3 gives skill1 and 4 gives skill2.
                            choice = Random.Range(1, 5);
                            delay = 4;
                            if (choice == 1)
                            {
                                ani.SetBool("isattack", true);
                                // Invoke looks the method up by its name string, so renaming
                                // isattackf, isskill1f or isskill2f breaks the reset without a
                                // compile error.
                                Invoke("isattackf", 0.5f);
                                tim = -2;
                            }
                            if (choice == 2)
                            {
                                ani.SetBool("isattack", true);
                                Invoke("isattackf", 0.5f);
                                tim = -2;
                            }
                            if (choice == 3)
                            {
                                ani.SetBool("isskill1", true);
                                Invoke("isskill1f", 0.5f);
                                tim = -2;
                            }
                            if (choice == 4)
                            {
                                ani.SetBool("isskill2", true);
                                Invoke("isskill2f", 0.5f);
                                tim = -2;
                            }
                        }
                        tim = 0;
                    }
                }


                // In ranged mode isskill3 stays on, and the player takes a direct hit through
                // Ishitslime each time tim reaches 1 second.
                if (dis >= 2)
                {
                    GameObject.Find("Snow1").GetComponent<SpriteRenderer>().color = Color.red;
                    GameObject.Find("Snow2").GetComponent<SpriteRenderer>().color = Color.red;
                    GameObject.Find("Snow3").GetComponent<SpriteRenderer>().color = Color.red;
                    GameObject.Find("Snow4").GetComponent<SpriteRenderer>().color = Color.red;
                    GameObject.Find("Snow5").GetComponent<SpriteRenderer>().color = Color.red;
                    GameObject.Find("Snow6").GetComponent<SpriteRenderer>().color = Color.red;
                    GameObject.Find("Snow7").GetComponent<SpriteRenderer>().color = Color.red;
                    GameObject.Find("Snow8").GetComponent<SpriteRenderer>().color = Color.red;

                    ani.SetBool("isskill3", true);
                    if (tim>=1)
                    {
                        GameObject.Find("Player").GetComponent<Player>().Ishitslime();
                        tim = 0;
                    }
             
                }

            }
        }
    }
    #region 碰撞敌人
    /// <summary>
    /// A Player-tagged contact costs 10 Hp and calls the player's LanO. A PlayerSkill contact costs
    /// the player's LanMax, cast to int. Both flash the sprite red and schedule noColor 0.2 seconds
    /// later to restore white.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {

        //碰撞到玩家
        if (collision.tag == "Player")
        {
            Invoke("noColor", 0.2f);
            GetComponent<SpriteRenderer>().color = Color.red;

            bool a = true;
            // knockTo.x is set one unit toward the side given by localScale.x; any scale other
            // than 1 or -1 leaves it unchanged.
            if (transform.localScale.x == -1)
            {
                if (a == true)
                {
                    knockTo.x = transform.position.x - 1;
                    a = false;
                }
            }
            if (transform.localScale.x == 1)
            {
                if (a == true)
                {
                    knockTo.x = transform.position.x + 1;
                    a = false;
                }



            }
            GameObject.Find("Player").GetComponent<Player>().LanO();
            Hp -= 10;
        }

        //碰撞到玩家技能
        if (collision.tag == "PlayerSkill")
        {
            Invoke("noColor", 0.2f);
            GetComponent<SpriteRenderer>().color = Color.red;
            //---------------------------------攻击力变蓝-----------------------------
            Hp -= (int)GameObject.Find("Player").GetComponent<Player>().LanMax;
        }


    }

    /// <summary>
    /// On its first call it stops SceneM's music and plays the guang clip once on this object's
    /// AudioSource; later calls do nothing.
    /// </summary>
    void PlayA()
    {
        if (themeToStart == true)
        {
            GameObject.Find("SceneM").GetComponent<AudioSource>().Stop();
            source.PlayOneShot(guang, 1f);
            themeToStart = false;
        }

    }
    void AoMusic()
    {
        source.PlayOneShot(ao);

    }
    void HuaMusic()
    {
        source.PlayOneShot(hua);
    }
    /// <summary>
    /// Restarts SceneM's music and stops this boss's audio. It then schedules the sc clip on SceneM
    /// 5 seconds later, and Smusic keeps that clip from being scheduled twice.
    /// </summary>
    public void DieMuisc()
    {
        GameObject.Find("SceneM").GetComponent<AudioSource>().Play();
        source.Stop();
        if (Smusic)
        {
            Invoke("Ssm", 5);
            Smusic = false;
        }
    }
    void Ssm()
    {
        GameObject.Find("SceneM").GetComponent<AudioSource>().PlayOneShot(sc);
    }

    /// <summary>
    /// These three hit callbacks are not called from this class. Each one applies its player hit
    /// only if the last measured distance is 3 or less, which is wider than the 2-unit melee mode.
    /// </summary>
    public void Chijiaoattack()
    {
        if (dis <= 3)
        {
            GameObject.Find("Player").GetComponent<Player>().Ishitchijiaoattack();
        }
    }
    public void Chijiaoskill1()
    {
        if (dis <= 3)
        {
            GameObject.Find("Player").GetComponent<Player>().Ishitchijiaoskill1();
        }
    }
    public void Chijiaoskill2()
    {
        if (dis <= 3)
        {
            GameObject.Find("Player").GetComponent<Player>().Ishitchijiaoskill2();
        }
    }
    #endregion
    /// <summary>
    /// Moves the boss to the player's last recorded x, keeping its own y and z.
    /// </summary>
    void walkt()
    {
        Vector3 v = transform.position;
        v.x = xP ;
        transform.position = v;
    }
    #region 动画时间
    void isskill2t()
    {
        ani.SetBool("isskill2", true);
    }
    void isskill2f()
    {
        ani.SetBool("isskill2", false);
    }
    void isattackf()
    {
        ani.SetBool("isattack", false);
    }
    void isskill1t()
    {
        ani.SetBool("isskill1", true);
    }
    void isskill1f()
    {
        ani.SetBool("isskill1", false);
    }
    #endregion
    /// <summary>
    /// Target of the delayed call scheduled on each hit; it ends the red flash.
    /// </summary>
    void noColor()
    {

        GetComponent<SpriteRenderer>().color = Color.white;
    }
    /// <summary>
    /// Each call moves 9 units per second times the frame time, which is one frame's worth, so it
    /// must be called repeatedly to slide.
    /// </summary>
    void hitmo()
    {
        transform.Translate(Vector2.left * 9 * Time.deltaTime);
    }
    void hitmo1()
    {
        transform.Translate(Vector2.right * 9 * Time.deltaTime);
    }

    void sp0()
    {
      
    }

}
