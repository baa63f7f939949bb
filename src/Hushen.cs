/*
 * Runs a boss that stays idle at full health. Once damaged, it attacks the Player-tagged object in
 * two ways: up close it rolls a random attack when its delay allows, and at range it periodically
 * jumps to the player's x and follows with skill1. Health is shown on the HushenBlood bar and text
 * each living frame. At 0 Hp it plays its die animation, restores the scene music once and raises
 * BaoshiManager's Lanbaoshi flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hushen : MonoBehaviour
{
    Player player;
    public Animator ani;
    public float tim;
    float xP;
    Vector3 knockTo;
    float dis;
    public AudioClip guang;
    public AudioClip hua;
    public AudioClip sc;
    public AudioClip ao;
    AudioSource source;

    /// <summary>
    /// Int health lowered by trigger hits; it starts equal to HpMax, which keeps the boss idle
    /// until the first hit.
    /// </summary>
    private int Hp = 5000;//血量
    private float delay = 1; //延时
    private float choice = 3;//随机判断
    bool themeToStart = true;
    bool themeToEnd = true;
    public bool Smusic = true;
    private int HpMax = 5000;

    void Start()
    {
        source = GetComponent<AudioSource>();
        player = GameObject.FindWithTag("Player").GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        // True once the int Hp is 0 or less. This branch repeats every frame afterwards, so only
        // the guarded music call is one-shot.
        if (Hp <= 0.1f)
        {
            
            GetComponent<SpriteRenderer>().color = Color.red;
            ani.SetBool("isdie", true);
            if (themeToEnd)
            {
                DieMuisc();
                themeToEnd = false;
            }
            GameObject.Find("BaoshiT").GetComponent<BaoshiManager>().Lanbaoshi = true;
        }
        else
        {
            GameObject.Find("HushenBlood").GetComponent<Image>().fillAmount = (float)Hp / HpMax;
            GameObject.Find("HushenBloodText").GetComponent<Text>().text = Hp.ToString();

            dis = Vector2.Distance(transform.position, player.transform.position);
            // Nothing happens at full health except the UI refresh above.
            if (Hp == HpMax) { return; }
            if (Hp != HpMax)
            {
                PlayA();
             
                // Recorded each active frame; the walkt calls scheduled below move the boss to
                // this value.
                xP = GameObject.Find("Player").GetComponent<Transform>().position.x;
                tim += Time.deltaTime;
                if (player.BasicStamina <= 0)
                {
                    return;
                }
                //随机时间  随机攻击
                delay -= Time.deltaTime;
               
                // Close range here is 1 unit. After an attack sets tim to -2, it must climb back
                // to 0, which takes a 2-second pause.
                if (dis <= 1)
                {
                    if (tim >= 0)
                    {
                        if (delay <= 0)
                        {
                            // Integer range gives 1 to 4: half of the rolls pick the basic attack,
                            // a quarter pick skill1 and a quarter pick the walk combo.
                            choice = Random.Range(1, 5);
                            delay = 4;
                            if (choice == 1)
                            {
                                ani.SetBool("isattack", true);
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
                            // Moves to the player's x at 0.1 s, shows walk until 0.3 s, then runs
                            // skill1 from 1 s to 1.5 s, all through named Invoke calls.
                            if (choice==4)
                            {
                                Invoke("walkt", 0.1f);
                                ani.SetBool("iswalk", true);
                                Invoke("iswalkf", 0.3f);
                                Invoke("isskill1t", 1f);
                                Invoke("isskill1f", 1.5f);
                                tim = -2;
                            }
                        }
                    }
                }

                // Ranged combo: every 4 seconds of tim it runs the same move-walk-skill1 sequence,
                // with the move at 0.2 s, and resets tim to 0.
                if (dis >= 1)
                {

                    if (tim>=4)
                    {
                        Invoke("walkt", 0.2f);
                        ani.SetBool("iswalk", true);
                        Invoke("iswalkf", 0.3f);
                        Invoke("isskill1t", 1f);
                        Invoke("isskill1f", 1.5f);
                        tim = 0;
                    }

                }
            }
        }
    }
    #region 碰撞敌人
    /// <summary>
    /// A Player-tagged contact costs 10 Hp and calls LanO on the player. A PlayerSkill contact
    /// costs LanMax, truncated to int. Both flash the sprite red for 0.2 seconds.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {

        //碰撞到玩家
        if (collision.tag == "Player")
        {
            Invoke("noColor", 0.2f);
            GetComponent<SpriteRenderer>().color = Color.red;

            bool a = true;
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
    /// Silences SceneM and plays guang once, on the first damaged frame.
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
    /// Restores SceneM's music and stops this object's audio. While Smusic is still true it
    /// schedules sc on SceneM five seconds later and clears the flag.
    /// </summary>
    public void DieMuisc()
    {
        GameObject.Find("SceneM").GetComponent<AudioSource>().Play();
        source.Stop();
        if (Smusic)
        {
            Invoke("Ssm",5);
            Smusic = false;
        }
    }
    void Ssm()
    {
        GameObject.Find("SceneM").GetComponent<AudioSource>().PlayOneShot(sc);
    }

    /// <summary>
    /// Not called in this class. The basic attack lands only within 1 unit of the last measured
    /// distance, while Hushenskill reaches 3.
    /// </summary>
    public void Hushenattack()
    {
        if (dis <= 1)
        {
            GameObject.Find("Player").GetComponent<Player>().Ishithushen();
        }
    }
    public void Hushenskill()
    {
        if (dis <= 3)
        {
            GameObject.Find("Player").GetComponent<Player>().Ishithushenskill();
        }
    }
    #endregion
    /// <summary>
    /// Moves the boss horizontally onto xP as set by the most recent Update.
    /// </summary>
    void walkt()
    {
        Vector3 v = transform.position;
        v.x = xP ;
        transform.position = v;
    }
    #region 动画时间


    /// <summary>
    /// Targets of the name-string Invoke calls in Update; renaming them breaks the animation timing
    /// without a compile error.
    /// </summary>
    void iswalkt()
    {
        ani.SetBool("iswalk", true);
    }
    void iswalkf()
    {
        ani.SetBool("iswalk", false);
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
    /// Ends the red hit flash 0.2 seconds after each trigger hit.
    /// </summary>
    void noColor()
    {

        GetComponent<SpriteRenderer>().color = Color.white;
    }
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
