/*
 * Drives a player object that survives scene loads, moving it from the keyboard or the islb/isrb
 * flags and writing basicStamina and Lan into named UI Images and Texts every frame. basicStamina
 * regenerates on a one-second timer. The Ishit methods subtract fixed or proportional amounts from
 * it unless wudi is set. When it reaches zero, Update instead reloads Scene3, sets stamina to 10
 * and halves the excess of STAMax and LanMax above their base values. Attack, Skill1T and Skill2T
 * share cooldown timers and schedule their follow-up steps with name-based Invoke calls. Update
 * carries out the dash armed by Skill1T and moves the object spawned by Skill2T.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    public Animator anim;

    /// <summary>
    /// Recomputed each frame as velocity magnitude plus 1, so the "speed" animator value is at
    /// least 1 while a move key is held.
    /// </summary>
    private float moveSpeed;

    public float speedM = 3f;

    /// <summary>
    /// basicStamina is what damage subtracts from and regeneration adds to; STA is a per-frame copy
    /// used for display and the regeneration checks.
    /// </summary>
    private float basicStamina = 100;
    private int basicIntellect = 10;
    private int basicAgility = 0;
    private int basicAgility2 = 0;
    /// <summary>
    /// Of the basic stats, only basicStamina changes in this class; the rest are exposed read-only
    /// through the properties below.
    /// </summary>
    private int basicStrength = 10;
    private int basicSta = 10;
    public Collider2D AttackTrigger;
    public bool islb;
    public bool isrb;
    public bool isab;
    public AudioClip sou;
    AudioSource source;
    public AudioClip hu1;
    public AudioClip pia;
    AudioSource hu;
    private bool Sk1 = false;
    private bool Sk2 = false;
    /// <summary>
    /// Only x is used: Skill1T sets it 4 units ahead of the facing direction, and Update dashes
    /// toward it.
    /// </summary>
    Vector3 dashTo;
    GameObject Skill2;
    GameObject Skill2P;
    /// <summary>
    /// Both timers count up by deltaTime. Skills need a value of at least 1, and casting resets
    /// them below 1 to impose a cooldown.
    /// </summary>
    float Sk2Tim;
    float Sk1Tim;
    public float STA;
    public float STAMax = 100;
    public float Lan = 50;
    public float LanMax = 50;
    /// <summary>
    /// Countdown in seconds between stamina regeneration ticks.
    /// </summary>
    public float t = 1.0f;
    /// <summary>
    /// Set by Skill1T for 0.5 s; while it is true, every Ishit method does nothing.
    /// </summary>
    public bool wudi = false;
    public bool die = false;

    public float BasicStamina
    {
        get
        {
            return basicStamina;
        }
    }
    public int BasicIntellect
    {
        get
        {
            return basicIntellect;
        }
    }
    public int BasicAgility
    {
        get
        {
            return basicAgility;
        }
    }
    public int BasicAgility2
    {
        get
        {
            return basicAgility2;
        }
    }
    public int BasicStrength
    {
        get
        {
            return basicStrength;
        }
    }
    public int BasicSta
    {
        get
        {
            return basicSta;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Keeps this object alive across the LoadSceneAsync calls here and in Box01, so code can
        // reposition it after a load.
        DontDestroyOnLoad(this);
        source = GetComponent<AudioSource>();
        Skill2 = (GameObject)Resources.Load("Prefabs/Skill/skill2");
        // source and hu both refer to the same first AudioSource on the object.
        hu = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (basicStamina <= 0)
        {
            // Setting stamina to 10 means this branch runs for a single frame per death.
            basicStamina = 10;
            SceneManager.LoadSceneAsync("Scene3");
            GameObject.Find("boxleft").GetComponent<Boxleft>().SceneName = 3;
            transform.position = new Vector3(83, 0, 0);
            GameObject.Find("zhongshang").GetComponent<Text>().enabled = true;
            Invoke("ZhongshangF", 3f);
            if (STAMax > 100)
            {
                // Halves the excess above the base value. For example, STAMax 300 gives max = 150
                // - 50 = 100, so STAMax becomes 200; LanMax 90 gives 45 - 25 = 20, so LanMax
                // becomes 70 and Lan is refilled to match.
                float max = STAMax / 2 - 50;
                STAMax = 100 + max;
            }
            if (LanMax > 50)
            {
                float max = LanMax / 2 - 25;
                LanMax = 50 + max;
                Lan = LanMax;
            }

        }
        else
        {
            Rigidbody2D rg = transform.GetComponent<Rigidbody2D>();

            moveSpeed = rg.velocity.magnitude + 1;

            if (Input.GetKeyDown(KeyCode.Q))
            {
                Debug.Log("获取物品");
                // The integer form of Random.Range excludes its upper bound, so index is 1 to 94.
                int index = Random.Range(1, 95);
                Knapsack.Instance.StoreItem(index);
            }
            STA = basicStamina;
            t -= Time.deltaTime;
            // The first branch adds STAMax/100 only while there is room for STAMax/40, so it
            // cannot overshoot. Near the cap, the second adds 1. For example, with STAMax 400, STA
            // 395 fails the first test (395 + 10 > 400) and gains 1.
            if (t <= 0 && STA + STAMax / 40 <= STAMax)
            {
                basicStamina += STAMax/100;
                t = 1.0f;
            }
            else if (t <= 0 && STA + 30 > STAMax && STA < STAMax)
            {
                basicStamina += 1;
                t = 1.0f;
            }
            // Truncating STA affects only the displayed copy, so basicStamina keeps its fractions;
            // STAMax, Lan and LanMax are truncated in place.
            STA = (int)STA;
            STAMax = (int)STAMax;
            Lan = (int)Lan;
            LanMax = (int)LanMax;
            // GameObject.Find runs every frame, so each scene the player enters must contain these
            // named UI objects.
            GameObject.Find("PlayerBl").GetComponent<Image>().fillAmount = STA / STAMax;
            GameObject.Find("PlayerBlText").GetComponent<Text>().text = STA + " ";
            GameObject.Find("PlayerBlTextM").GetComponent<Text>().text = "/ " + STAMax;
            GameObject.Find("Playerl").GetComponent<Image>().fillAmount = Lan / LanMax;
            GameObject.Find("PlayerlText").GetComponent<Text>().text = Lan + " ";
            GameObject.Find("PlayerlTextM").GetComponent<Text>().text = "/ " + LanMax;

            if (Input.GetKeyDown(KeyCode.Tab))
            {
                Knapsack.Instance.DisplaySwitch();
            }

            if (Input.GetKeyDown(KeyCode.M))
            {
                speedM = 3;
            }
            if (Input.GetKeyDown(KeyCode.N))
            {
                speedM = 6;
            }
            if (Input.GetKeyDown(KeyCode.B))
            {
                speedM = 9;
            }
            if (Input.GetKeyDown(KeyCode.R))
            {
                speedM = 1;
            }
            // D takes precedence over A. The button flags from islB and isrB work the same way as
            // the keys.
            if (Input.GetKey(KeyCode.D) || isrb == true)
            {
                anim.SetFloat("speed", moveSpeed);
                // Speed is 3 × speedM units per second, for example 9 at the default speedM of 3
                // or 27 after pressing B.
                transform.Translate(Vector3.right * 3f * speedM * Time.deltaTime, Space.Self);
                transform.localScale = new Vector3(1, 1, 1);
            }
            else if (Input.GetKey(KeyCode.A) || islb == true)
            {
                transform.localScale = new Vector3(-1, 1, 1);
                anim.SetFloat("speed", moveSpeed);
                transform.Translate(Vector3.right * -3f * speedM * Time.deltaTime, Space.Self);
            }
            else
            {
                anim.SetFloat("speed", 0);
            }
            Sk1Tim += Time.deltaTime;
            // The dash moves at 15 units/s in the facing direction until it passes dashTo.x or
            // Sk1F clears Sk1 after 0.5 s, which is long enough for 7.5 units, more than the
            // 4-unit target.
            if (Sk1 == true)
            {
                if (transform.localScale.x == -1)
                {
                    if (dashTo.x <= transform.position.x)
                    {
                        transform.Translate(Vector3.right * -15 * Time.deltaTime, Space.Self);
                    }
                }
                if (transform.localScale.x == 1)
                {
                    if (dashTo.x >= transform.position.x)
                    {
                        transform.Translate(Vector3.right * 15 * Time.deltaTime, Space.Self);
                    }
                }
            }
            Sk2Tim += Time.deltaTime;
            if (Sk2 == true)
            {
                // Skill2T gave the spawned object the opposite scale to the player's, so facing -1
                // means the player faced right and the object moves right at 15 × speedM.
                float facing = Skill2P.transform.localScale.x;
                if (facing == -1)
                {
                    Skill2P.GetComponent<Transform>().Translate(Vector3.right * 15 * speedM * Time.deltaTime, Space.Self);
                }

                else if (facing == 1)
                {
                    Skill2P.GetComponent<Transform>().Translate(Vector3.right * -15 * speedM * Time.deltaTime, Space.Self);
                }
                else
                {

                }
            }
        }
    }
    public void ZhongshangF()
    {
        GameObject.Find("zhongshang").GetComponent<Text>().enabled = false;
    }

    public void Attack()
    {

        // This shares Sk1Tim with Skill1T. Resetting it to 0.5 means either action can be used
        // again after another 0.5 s.
        if (Sk1Tim >= 1)
        {
            Invoke("AttackAnimF", 0.5f);
            anim.SetBool("isAttack", true);
            source.PlayOneShot(sou, 1);
            // The hit trigger stays on for 0.1 s, while the attack animation flag stays set until
            // 0.5 s.
            Invoke("AttackEnd", 0.1f);
            AttackTrigger.enabled = true;
            transform.Translate(Vector2.left * 1 * Time.deltaTime);
            Sk1Tim = 0.5f;
        }
        else
        {
            anim.SetBool("isAttack", false);
        }
    }

    public void Ishitslime()
    {
        if (wudi == false)
        {
            Invoke("noColor", 0.2f);
            GetComponent<SpriteRenderer>().color = Color.red;
            // Proportional damage: 5% of current stamina, so 200 becomes 190.
            basicStamina -= basicStamina / 20;
            PiaM();
        }
    }
    public void Ishitjingying()
    {
        if (wudi == false)
        {
            Invoke("noColor", 0.2f);
            GetComponent<SpriteRenderer>().color = Color.red;
            // Fixed damage can push stamina below zero; Update's death branch then runs on the
            // next frame.
            basicStamina -= 50;
            PiaM();
        }
    }
    public void IshitshuiE()
    {
        if (wudi == false)
        {
            Invoke("noColor", 0.2f);
            GetComponent<SpriteRenderer>().color = Color.red;
            basicStamina -= 20;
            PiaM();
        }
    }
    public void Ishithushen()
    {
        if (wudi == false)
        {
            Invoke("noColor", 0.2f);
            GetComponent<SpriteRenderer>().color = Color.red;
            // Removes 20% of current stamina, for example 150 becomes 120.
            basicStamina -= basicStamina / 5;
            PiaM();
        }
    }
    public void Ishithushenskill()
    {
        if (wudi == false)
        {
            Invoke("noColor", 0.2f);
            GetComponent<SpriteRenderer>().color = Color.red;
            basicStamina -= 200; 
            PiaM();
        }
    }
    public void Ishitchijiaoattack()
    {
        if (wudi == false)
        {
            Invoke("noColor", 0.2f);
            GetComponent<SpriteRenderer>().color = Color.red;
            basicStamina -= 88;
            PiaM();
        }
    }
    public void Ishitchijiaoskill1()
    {
        if (wudi == false)
        {
            Invoke("noColor", 0.2f);
            GetComponent<SpriteRenderer>().color = Color.red;
            basicStamina -= 100;
            PiaM();
        }
    }
    public void Ishitchijiaoskill2()
    {
        if (wudi == false)
        {
            Invoke("noColor", 0.2f);
            GetComponent<SpriteRenderer>().color = Color.red;
            basicStamina -= 200;
            PiaM();
        }
    }
    public void Ishitmoyingattack()
    {
        if (wudi == false)
        {
            Invoke("noColor", 0.2f);
            GetComponent<SpriteRenderer>().color = Color.red;
            basicStamina -= 99;
            PiaM();
        }
    }
    public void Ishitmoyingskill1()
    {
        if (wudi == false)
        {
            Invoke("noColor", 0.2f);
            GetComponent<SpriteRenderer>().color = Color.red;
            // Removes 10% of current stamina.
            basicStamina -= basicStamina / 10;
            PiaM();
        }
    }
    public void Ishitmoyingskill2()
    {
        if (wudi == false)
        {
            Invoke("noColor", 0.2f);
            GetComponent<SpriteRenderer>().color = Color.red;
            basicStamina -= 320;
            PiaM();
        }
    }

    public void Ishitmowangattack()
    {
        if (wudi == false)
        {
            Invoke("noColor", 0.2f);
            GetComponent<SpriteRenderer>().color = Color.red;
            basicStamina -= 500;
            PiaM();
        }
    }
    public void Ishitmowangskill1()
    {
        if (wudi == false)
        {
            Invoke("noColor", 0.2f);
            GetComponent<SpriteRenderer>().color = Color.red;
            basicStamina -= basicStamina / 10;
            PiaM();
        }
    }


    /// <summary>
    /// Scheduled by Skill1T to end the 0.5 s window in which hits are ignored.
    /// </summary>
    private void WudiF()
    {
        wudi = false;
    }

    private void noColor()
    {
        GetComponent<SpriteRenderer>().color = Color.white;
    }

    public void AttackAnimF()
    {
        anim.SetBool("isAttack", false);
    }
    public void AttackEnd()
    {
        AttackTrigger.enabled = false;
    }

    /// <summary>
    /// These set and clear the flags that Update's movement reads alongside the A and D keys.
    /// </summary>
    public void islB()
    {
        islb = true;
    }
    public void nolB()
    {
        islb = false;
    }
    public void isrB()
    {
        isrb = true;
    }
    public void norB()
    {
        isrb = false;
    }
    public void noaB()
    {
        isab = false;
    }
    public void Skill1T()
    {

        // Needs the shared cooldown and at least 10 Lan; otherwise nothing happens.
        if (Sk1Tim >= 1)
        {
            if (Lan >= 10)
            {
                Lan -= 10;
                souT();
                wudi = true;
                Invoke("WudiF", 0.5f);
                // Calling souT now and again at 0.2 s plays the sound twice.
                Invoke("souT", 0.2f);
                GameObject.Find("attackx").GetComponent<SpriteRenderer>().color = Color.red;
                GameObject.Find("attackx").GetComponent<SpriteRenderer>().enabled = true;
                // attackx is red and visible now, hidden at 0.1 s, shown at 0.2 s and hidden at
                // 0.3 s.
                Invoke("Isattackxoff", 0.1f);
                Invoke("Isattackxon", 0.2f);
                Invoke("Isattackxoff", 0.3f);
   
                Invoke("Sk1F", 0.5f);
                Invoke("Skill1F", 0.5f);
                anim.SetBool("isskill1", true);

                // The hit trigger is on from 0 to 0.2 s and again from 0.3 to 0.5 s. Skill1F also
                // turns it off at 0.5 s.
                SkilTigT();
                Invoke("SkilTigF", 0.2f);
                Invoke("SkilTigT", 0.3f);
                Invoke("SkilTigF", 0.5f);

                // Only exact scales of ±1, as set by the movement code, arm a dash target.
                if (transform.localScale.x == -1)
                {
                    dashTo.x = transform.position.x - 4;

                }
                if (transform.localScale.x == 1)
                {
                    dashTo.x = transform.position.x + 4;
                }
                Sk1 = true;
                Sk1Tim = 0.5f;
            }

        }
    }
    void PiaM()
    {

        source.PlayOneShot(pia);
    }
    public void souT()
    {
        source.PlayOneShot(sou, 1);
    }
    public void SkilTigT()
    {

        AttackTrigger.enabled = true;
    }
    public void SkilTigF()
    {

        AttackTrigger.enabled = false;
    }
    public void Skill1F()
    {
        anim.SetBool("isskill1", false);

        AttackTrigger.enabled = false;


    }
    public void Sk1F()
    {
        Sk1 = false;
    }
    public void Isattackxoff()
    {
        GameObject.Find("attackx").GetComponent<SpriteRenderer>().color = Color.white;
        GameObject.Find("attackx").GetComponent<SpriteRenderer>().enabled = false;
    }
    public void Isattackxon()
    {
        GameObject.Find("attackx").GetComponent<SpriteRenderer>().color = Color.red;
        GameObject.Find("attackx").GetComponent<SpriteRenderer>().enabled = true;
    }
    public void Skill2T()
    {
        // Costs a third of LanMax, for example 16.67 of 50. Lan then holds a fraction until Update
        // truncates it, so 50 becomes 33.33 and then 33.
        if (Lan >= LanMax / 3)
        {
            if (Sk2Tim >= 1)
            {
                Lan -= LanMax / 3;
                hu.PlayOneShot(hu1, 1);
                Vector3 scale = transform.localScale;

                // The spawned copy gets the opposite x scale to the player's, which Update uses to
                // choose its direction.
                if (transform.localScale.x == -1)
                {
                    Skill2P = Instantiate(Skill2);
                    scale.x = 1;
                }
                if (transform.localScale.x == 1)
                {
                    Skill2P = Instantiate(Skill2);
                    scale.x = -1;
                }
                Skill2P.GetComponent<Transform>().localScale = scale;
                Skill2P.transform.position = transform.position;

                Sk2 = true;
                // Timeline: the animation flag clears at 0.2 s, movement stops and the sprite
                // hides at 1 s, and the object is destroyed at 1.2 s.
                Invoke("Sk2F", 1f);
                Invoke("Skill2f", 1f);
                Invoke("Skill2Anim", 0.2f);
                anim.SetBool("isskill2", true);
                Invoke("Skill2PD", 1.2f);
                // Starting the timer at -2 gives a 3 s cooldown before the next cast.
                Sk2Tim = -2f;

            }

        }
    }
    public void Skill2f()
    {
        Skill2P.GetComponent<SpriteRenderer>().enabled = false;
    }
    public void Skill2Anim()
    {
        anim.SetBool("isskill2", false);
    }

    public void Skill2PD()
    {
        Destroy(Skill2P);
    }

    public void Sk2F()
    {
        Sk2 = false;
    }
    /// <summary>
    /// Both branches need room for 2 more Lan. Up to a LanMax of 100 it adds 2; above that it adds
    /// LanMax/100, so 300 adds 3.
    /// </summary>
    public void LanO()
    {
        if (Lan + 2 <= LanMax&&LanMax<=100)
        {
            Lan += 2;
        }
        if (Lan + 2 <= LanMax && LanMax > 100)
        {
            Lan += (LanMax/100);
        }
    }

}
