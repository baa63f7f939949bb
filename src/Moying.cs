/*
 * Runs a boss that stays idle until first hurt. After that, on a shared 4 s cooldown, it picks an
 * attack or one of two skills when within 3 units, and walks toward the player with isskill3 set
 * when 2 or more units off sideways. Update refreshes the MoyingBlood bar and text, and delayed
 * Invoke calls clear each Animator bool. At Hp of zero or less it plays isdie, restores the scene
 * music once and sets Chengbaoshi on the BaoshiT object's BaoshiManager every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Moying : MonoBehaviour
{
	private void Start()
	{
		this.source = base.GetComponent<AudioSource>();
		this.player = GameObject.FindWithTag("Player").GetComponent<Player>();
	}

	private void Update()
	{
		// Hp is an int, so this means 0 or below, and the return leaves the boss frozen in its
		// death state.
		if (this.Hp <= 0.1f)
		{
			base.GetComponent<SpriteRenderer>().color = Color.red;
			this.ani.SetBool("isdie", true);
			if (this.themeToEnd)
			{
				this.DieMuisc();
				this.themeToEnd = false;
			}
			GameObject.Find("BaoshiT").GetComponent<BaoshiManager>().Chengbaoshi = true;
			return;
		}
		GameObject.Find("MoyingBlood").GetComponent<Image>().fillAmount = (float)this.Hp / this.HpMax;
		GameObject.Find("MoyingBloodText").GetComponent<Text>().text = this.Hp.ToString();
		this.dis = Vector2.Distance(base.transform.position, this.player.transform.position);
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
			if (this.player.BasicStamina <= 0f)
			{
				return;
			}
			this.delay -= Time.deltaTime;
			if (this.dis <= 3f && this.tim >= 0f && this.delay <= 0f)
			{
				// choice is 1 to 4 because the int upper bound is excluded: 1 or 2 attack, 3 is
				// skill1 and 4 is skill2. Each flag is cleared 0.5 s later, and print only logs
				// the pick.
				this.choice = Random.Range(1, 5);
				this.delay = 4f;
				if (this.choice == 1f)
				{
					this.ani.SetBool("isattack", true);
					base.Invoke("isattackf", 0.5f);
					this.tim = -2f;
					print(1);
				}
				if (this.choice == 2f)
				{
					this.ani.SetBool("isattack", true);
					base.Invoke("isattackf", 0.5f);
					this.tim = -2f;
					print(2);
				}
				if (this.choice == 3f)
				{
					this.ani.SetBool("isskill1", true);
					base.Invoke("isskill1f", 0.5f);
					this.tim = -2f;
					print(3);
				}
				if (this.choice == 4f)
				{
					this.ani.SetBool("isskill2", true);
					base.Invoke("isskill2f", 0.5f);
					this.tim = -2f;
					print(4);
				}
			}
			// Between 2 and 3 units, both this walk and the close-range pick can run in the same
			// frame.
			if (this.dis >= 2f)
			{
				this.x += Time.deltaTime;
				float offset = this.xS - this.xP;
				// Walks at 1.5 units per second while the sideways gap is 2 or more. Inside that
				// band isskill3 is cleared and the boss stands; for example, xS 5 and xP 4 give an
				// offset of 1, so no step.
				if (offset >= 2f)
				{
					this.ani.SetBool("isskill3", true);
					Vector3 localScale = base.transform.localScale;
					localScale.x = 1f;
					base.transform.localScale = localScale;
					base.transform.Translate(Vector2.left * 1.5f * Time.deltaTime);
				}
				if (offset < 2f && offset > -2f)
				{
					this.isskill3f();
				}
				if (offset <= -2f)
				{
					this.ani.SetBool("isskill3", true);
					Vector3 localScale = base.transform.localScale;
					localScale.x = -1f;
					base.transform.localScale = localScale;
					base.transform.Translate(Vector2.right * 1.5f * Time.deltaTime);
				}
				print(offset);
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		// Contact costs a fixed 10 Hp and calls the player's LanO, while a PlayerSkill hit costs
		// LanMax truncated to an int.
		if (collision.tag == "Player")
		{
			base.Invoke("noColor", 0.2f);
			base.GetComponent<SpriteRenderer>().color = Color.red;
			GameObject.Find("Player").GetComponent<Player>().LanO();
			this.Hp -= 10;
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

	private void AoMusic()
	{
		this.source.PlayOneShot(this.ao);
	}

	private void HuaMusic()
	{
		this.source.PlayOneShot(this.hua);
	}

	/// <summary>
	/// Through Smusic, sc plays on SceneM only once, 5 s after the scene source restarts;
	/// themeToEnd in Update keeps this to a single call from the death path.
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

	public void Moyingattack()
	{
		// The reach checks use dis from the last Update: 2.7 units for the attack and 3 for each
		// skill.
		if (this.dis <= 2.7)
		{
			GameObject.Find("Player").GetComponent<Player>().Ishitmoyingattack();
		}
	}

	public void Moyingskill1()
	{
		if (this.dis <= 3f)
		{
			GameObject.Find("Player").GetComponent<Player>().Ishitmoyingskill1();
		}
	}

	public void Moyingskill2()
	{
		if (this.dis <= 3f)
		{
			GameObject.Find("Player").GetComponent<Player>().Ishitmoyingskill2();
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

	private void isskill2t()
	{
		this.ani.SetBool("isskill2", true);
	}

	private void isskill2f()
	{
		this.ani.SetBool("isskill2", false);
	}

	private void isskill3f()
	{
		this.ani.SetBool("isskill3", false);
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
