/*
 * Runs a boss that stays idle until first hurt, then picks moves on a shared cooldown: an attack
 * or skill1 within 3 units, or a teleport strike or skill1 from farther off. Update reads the
 * player's position and stamina each frame, refreshes the MowangBlood bar and text, and sets
 * Animator bools that delayed Invoke calls clear. Hits tagged Player or PlayerSkill lower Hp. At
 * Hp of zero or less the boss turns red, restores the scene music once and shows the zuihouyidao
 * group.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mowang : MonoBehaviour
{
	private void Start()
	{
		this.source = base.GetComponent<AudioSource>();
		this.player = GameObject.FindWithTag("Player").GetComponent<Player>();
	}

	private void Update()
	{
		// Hp is an int, so this holds at 0 or below; hits can push it negative, and the early
		// return freezes every other behaviour.
		if (this.Hp <= 0.1f)
		{
			base.GetComponent<SpriteRenderer>().color = Color.red;
			if (this.themeToEnd)
			{
				this.DieMuisc();
				this.themeToEnd = false;
			}
			GameObject.Find("zuihouyidao").GetComponent<CanvasGroup>().alpha = 1f;
			return;
		}
		GameObject.Find("MowangBlood").GetComponent<Image>().fillAmount = (float)this.Hp / this.HpMax;
		GameObject.Find("MowangBloodText").GetComponent<Text>().text = this.Hp.ToString();
		this.dis = Vector2.Distance(base.transform.position, this.player.transform.position);
		// An unhurt boss stays idle, so the theme swap in PlayA and all moves wait until Hp first
		// drops below HpMax.
		if (this.Hp == this.HpMax)
		{
			return;
		}
		if (this.Hp != this.HpMax)
		{
			this.xS = base.transform.position.x;
			this.PlayA();
			this.xP = GameObject.Find("Player").GetComponent<Transform>().position.x;
			this.tim += Time.deltaTime;
			// With the player's stamina at zero the boss stops choosing moves and turning, and
			// delay is not counted down meanwhile.
			if (this.player.BasicStamina <= 0f)
			{
				return;
			}
			this.delay -= Time.deltaTime;
			if (this.dis <= 3f && this.tim >= 0f && this.delay <= 0f)
			{
				// Random.Range with int bounds excludes the upper one, so choice is 1 to 4: 1 and
				// 2 start the attack, 3 and 4 start skill1. delay of 4 spaces picks at least 4 s
				// apart, longer than the 2 s tim needs to climb back from -2.
				this.choice = Random.Range(1, 5);
				this.delay = 4f;
				if (this.choice == 1f)
				{
					this.ani.SetBool("isattack", true);
					base.Invoke("isattackf", 0.5f);
					this.tim = -2f;
				}
				if (this.choice == 2f)
				{
					this.ani.SetBool("isattack", true);
					base.Invoke("isattackf", 0.5f);
					this.tim = -2f;
				}
				if (this.choice == 3f)
				{
					this.ani.SetBool("isskill1", true);
					base.Invoke("isskill1f", 0.5f);
					this.tim = -2f;
				}
				if (this.choice == 4f)
				{
					this.ani.SetBool("isskill1", true);
					base.Invoke("isskill1f", 0.5f);
					this.tim = -2f;
				}
			}
			// Faces the player: scale.x is 1 when the player is left of or level with the boss,
			// and -1 when the player is to the right. The dash below tests for these exact values.
			float offset = this.xS - this.xP;
			if (offset >= 0f)
			{
				Vector3 localScale = base.transform.localScale;
				localScale.x = 1f;
				base.transform.localScale = localScale;
			}
			if (offset < 0f)
			{
				Vector3 localScale = base.transform.localScale;
				localScale.x = -1f;
				base.transform.localScale = localScale;
			}
			// At a distance of exactly 3 both branches run, but the close one has already reset
			// delay to 4, so no second move is picked here.
			if (this.dis >= 3f)
			{
				if (this.delay <= 0f)
				{
					// choice is 1 to 3. A 1 moves the boss to the player's x at height -1 and
					// swings 0.5 s later, but only if the sideways gap is 2 or more. A 2 or 3
					// casts skill1.
					this.choice = Random.Range(1, 4);
					this.delay = 4f;
					if (this.choice == 1f)
					{
						offset = this.xS - this.xP;
						if (offset >= 2f)
						{
							Vector3 localScale = base.transform.localScale;
							localScale.x = 1f;
							base.transform.localScale = localScale;
							base.transform.position = new Vector3(this.xP, -1f, 0f);
							base.Invoke("isattackt", 0.5f);
							base.Invoke("isattackf", 0.7f);
						}
						if (offset <= -2f)
						{
							Vector3 localScale = base.transform.localScale;
							localScale.x = -1f;
							base.transform.localScale = localScale;
							base.transform.position = new Vector3(this.xP, -1f, 0f);
							base.Invoke("isattackt", 0.5f);
							base.Invoke("isattackf", 0.7f);
						}
						this.tim = -2f;
					}
					if (this.choice == 2f)
					{
						this.ani.SetBool("isskill1", true);
						base.Invoke("isskill1f", 0.6f);
						this.tim = -2f;
					}
					if (this.choice == 3f)
					{
						this.ani.SetBool("isskill1", true);
						base.Invoke("isskill1f", 0.6f);
						this.tim = -2f;
					}
				}
				this.x += Time.deltaTime;
				// While the skill1x or mattackx sprite is shown, the boss slides 9 units per
				// second the way it faces; with both shown the two slides add up to 18.
				if (GameObject.Find("skill1x").GetComponent<SpriteRenderer>().enabled)
				{
					if (base.transform.localScale.x == 1f)
					{
						base.transform.Translate(Vector3.left * 9f * Time.deltaTime);
					}
					if (base.transform.localScale.x == -1f)
					{
						base.transform.Translate(Vector3.right * 9f * Time.deltaTime);
					}
				}
				if (GameObject.Find("mattackx").GetComponent<SpriteRenderer>().enabled)
				{
					if (base.transform.localScale.x == 1f)
					{
						base.transform.Translate(Vector3.left * 9f * Time.deltaTime);
					}
					if (base.transform.localScale.x == -1f)
					{
						base.transform.Translate(Vector3.right * 9f * Time.deltaTime);
					}
				}
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		// Each hit flashes red until noColor runs 0.2 s later. Contact also calls the player's
		// LanO and costs 20 Hp, while a PlayerSkill hit costs LanMax truncated to an int.
		if (collision.tag == "Player")
		{
			base.Invoke("noColor", 0.2f);
			base.GetComponent<SpriteRenderer>().color = Color.red;
			GameObject.Find("Player").GetComponent<Player>().LanO();
			this.Hp -= 20;
		}
		if (collision.tag == "PlayerSkill")
		{
			base.Invoke("noColor", 0.2f);
			base.GetComponent<SpriteRenderer>().color = Color.red;
			this.Hp -= (int)GameObject.Find("Player").GetComponent<Player>().LanMax;
		}
	}

	private void PlayA()
	{
		if (this.themeToStart)
		{
			GameObject.Find("SceneM").GetComponent<AudioSource>().Stop();
			this.source.PlayOneShot(this.guang, 1f);
			this.themeToStart = false;
		}
	}

	private void ATXT()
	{
		GameObject.Find("mattackx").GetComponent<SpriteRenderer>().enabled = true;
	}

	private void ATXF()
	{
		GameObject.Find("mattackx").GetComponent<SpriteRenderer>().enabled = false;
	}

	private void SKXT()
	{
		GameObject.Find("skill1x").GetComponent<SpriteRenderer>().enabled = true;
	}

	private void SKXF()
	{
		GameObject.Find("skill1x").GetComponent<SpriteRenderer>().enabled = false;
	}

	private void AoMusic()
	{
		this.source.PlayOneShot(this.ao);
	}

	private void HuaMusic()
	{
		this.source.PlayOneShot(this.hua);
	}

	/// <summary>
	/// Restarts the SceneM source and stops this one. Through Smusic, sc plays on SceneM 5 s later,
	/// and only once.
	/// </summary>
	public void DieMuisc()
	{
		GameObject.Find("SceneM").GetComponent<AudioSource>().Play();
		this.source.Stop();
		if (this.Smusic)
		{
			base.Invoke("Ssm", 5f);
			this.Smusic = false;
		}
	}

	private void Ssm()
	{
		GameObject.Find("SceneM").GetComponent<AudioSource>().PlayOneShot(this.sc);
	}

	public void Mowangattack()
	{
		// dis comes from the last Update, so the 4-unit reach here and the 6-unit reach in
		// Mowangskill1 test where the player stood then.
		if (this.dis <= 4f)
		{
			GameObject.Find("Player").GetComponent<Player>().Ishitmowangattack();
		}
	}

	public void Mowangskill1()
	{
		if (this.dis <= 6f)
		{
			GameObject.Find("Player").GetComponent<Player>().Ishitmowangskill1();
		}
	}

	private void isattackf()
	{
		this.ani.SetBool("isattack", false);
	}

	private void isskill1t()
	{
		this.ani.SetBool("isskill1", true);
	}

	private void isskill1f()
	{
		this.ani.SetBool("isskill1", false);
	}

	private void isattackt()
	{
		this.ani.SetBool("isattack", true);
	}

	private void noColor()
	{
		base.GetComponent<SpriteRenderer>().color = Color.white;
	}

	private Player player;

	public Animator ani;

	public float tim;

	private float xP;

	private float xS;

	private Vector3 knockTo;

	private float dis;

	public AudioClip guang;

	public AudioClip hua;

	public AudioClip sc;

	public AudioClip ao;

	private AudioSource source;

	private int Hp = 5000;

	private float delay = 1f;

	private float choice = 3f;

	private bool themeToStart = true;

	private bool themeToEnd = true;

	public bool Smusic = true;

	private int HpMax = 5000;

	public float x;
}
