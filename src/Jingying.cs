/*
 * Controls an elite enemy with 1000 Hp. While undamaged it wanders, repeatedly moving left, moving
 * right or standing for a random 1 to 4 seconds. After the first hit it faces and chases the
 * player, attacks within 2 units, and slides back along a knockback after each hit. On death it is
 * destroyed 2 seconds later and, once, raises the player's STAMax and LanMax by 10, with a small
 * chance of setting BaoshiManager's Huangbaoshi flag.
 */
using UnityEngine;

public class Jingying : MonoBehaviour
{
    Player player;
    public Animator ani;
    public float tim;
    float xP;
    float xS;
    /// <summary>
    /// Knockback target x, set on each hit; HitM slides toward it while hitm is true.
    /// </summary>
    Vector3 knockTo;
    bool hitm = false;
    /// <summary>
    /// Public, and read by Jingyinghit to decide whether an attack reaches the player.
    /// </summary>
    public float dis;
    private int Hp = 1000;//血量
    private float Speed = 3;//移动速度  
    private float delay = 1; //延时
    private float choice = 3;//随机判断
    /// <summary>
    /// Makes the death reward one-shot while the dying object keeps updating through its last 2
    /// seconds.
    /// </summary>
    bool rewardToGive = true;
    
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindWithTag("Player").GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Hp <= 0.1f)
        {
            Destroy(gameObject, 2);
            Speed = 0;
            if (rewardToGive)
            {
                // Integer Random.Range(1, 100) returns 1 to 99, so this is a 1-in-99 chance per
                // kill.
                if (Random.Range(1,100) == 2)
                {
                    GameObject.Find("BaoshiT").GetComponent<BaoshiManager>().Huangbaoshi = true;
                }
                // Skill hits subtract LanMax, so each kill also raises later skill damage against
                // every enemy here.
                GameObject.Find("Player").GetComponent<Player>().STAMax += 10;
                GameObject.Find("Player").GetComponent<Player>().LanMax += 10;
                rewardToGive = false;
            }
           
        }
        else
        {
            dis = Vector2.Distance(transform.position, player.transform.position);
            
            //随机移动
            if (Hp == 1000)
            {
                delay -= Time.deltaTime;
                if (delay <= 0)
                {
                    choice = Random.Range(1, 4);
                    // Integer range, so each choice holds for 1, 2, 3 or 4 seconds.
                    delay = Random.Range(1, 5);
                }
                if (choice==1)
                {
                   
                        // A localScale.x of 1 pairs with moving left and -1 with moving right;
                        // HitM uses the same pairing to pick the knockback direction.
                        Vector3 v = transform.localScale;
                        v.x = 1;
                        transform.localScale = v;
                        Speed = 1;
                        transform.Translate(Vector3.left * Speed * Time.deltaTime);
                    
                }
                else if (choice == 2)
                {

                    Vector3 v = transform.localScale;
                    v.x = -1;
                    transform.localScale = v;
                    Speed = 1;
                    transform.Translate(Vector3.right * Speed * Time.deltaTime);
                }
                else if (choice == 3)
                {
                   
                        Speed = 0;
                    
                }
            }
            if (Hp != 1000)
            {

                xP = GameObject.Find("Player").GetComponent<Transform>().position.x;
                xS = transform.position.x;
                // Positive means the player is to the left. Example: enemy at x 10 and player at 7
                // give an offset of 3, so it faces left and walks left at 2 units per second until
                // within 2 units.
                float offset = xS - xP;
                
                 if (offset >= 0)
                {

                    Vector3 v = transform.localScale;
                    v.x = 1;
                    transform.localScale = v;
                }
                if (offset < 0)
                {


                    Vector3 v = transform.localScale;
                    v.x = -1;
                    transform.localScale = v;

                }
                if (offset >= 2)
                {
                    Speed = 2;
                    transform.Translate(Vector2.left * Speed * Time.deltaTime);
                }
                if (offset <=- 2)
                {
                    Speed = 2;
                    transform.Translate(Vector2.right * Speed * Time.deltaTime);
                }
                tim += Time.deltaTime;
                if (player.BasicStamina <= 0)
                {
                    Speed = 0;
                    return; 
                }

                // Distance is never negative, so only the 2-unit upper bound matters.
                if (dis <= 2 && dis >= -2)
                {
                    // An attack needs 4 accumulated seconds on tim; the animation bool clears 0.5
                    // seconds later.
                    if (tim >= 4)
                    {
                        ani.SetBool("isattack", true);
                        Invoke("isattackf", 0.5f);
                        Speed = 0;
                        tim = 0;
                    }


                    tim += Time.deltaTime;
                }

                HitM();
            }
        }
        



    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

        //碰撞到玩家
        if (collision.tag == "Player")
        {
            Invoke("noColor", 0.2f);
            Speed = 0;
            GetComponent<SpriteRenderer>().color = Color.red;

            // Knockback is 1 unit for contact and 2 for skills, on the side given by localScale.x,
            // which during the chase is away from the player.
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
            hitm = true;
            GameObject.Find("Player").GetComponent<Player>().LanO();
            Hp -= 40;
        }

        //碰撞到玩家技能
        if (collision.tag == "PlayerSkill")
        {
            // Skill hits take a third of LanMax; the cast runs before the integer division, so
            // LanMax 35 gives 35 / 3 = 11 damage.
            Invoke("noColor", 0.2f);
            Speed = 0;
            GetComponent<SpriteRenderer>().color = Color.red;

            bool a = true;
            if (transform.localScale.x == -1)
            {
                if (a == true)
                {
                    knockTo.x = transform.position.x - 2;
                    a = false;
                }
            }
            if (transform.localScale.x == 1)
            {
                if (a == true)
                {
                    knockTo.x = transform.position.x + 2;
                    a = false;
                }
            }
            hitm = true;
            //---------------------------------攻击力变蓝-----------------------------
            Hp -= (int)GameObject.Find("Player").GetComponent<Player>().LanMax / 3 ;
        }
    }
    void noColor()
    {

        GetComponent<SpriteRenderer>().color = Color.white;
    }

    public void Jingyinghit()
    {
        if (dis<=2)
        {
            GameObject.Find("Player").GetComponent<Player>().Ishitjingying();
        }
    }
    void isattackf()
    {
        ani.SetBool("isattack", false);
    }

    #region 击飞动画
    /// <summary>
    /// Called on each chasing frame. While hitm is set it moves 9 units per second in the knockback
    /// direction, then clears hitm once x reaches knockTo.x. If localScale.x is neither 1 nor -1,
    /// nothing moves.
    /// </summary>
    void HitM()
    {
        if (transform.localScale.x == -1)
        {
            if (hitm)
            {
                hitmo();
            }
            if (transform.position.x <= knockTo.x)
            {
                hitm = false;
            }
        }
        if (transform.localScale.x == 1)
        {
            if (hitm)
            {
                hitmo1();
            }
            if (transform.position.x >= knockTo.x)
            {
                hitm = false;
            }
        }
    }
    #endregion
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
        Speed = 0;
    }

}
