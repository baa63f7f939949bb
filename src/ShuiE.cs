/*
 * Runs a small 100 Hp enemy that wanders at random until first hurt, then chases the player,
 * swings when within 1 unit, and is knocked back by each hit. OnTriggerEnter2D lowers Hp and sets
 * a knockback target, which HitM slides toward at 9 units per second. At Hp of zero or less it
 * plays isdie, is destroyed after 2 s, and rewards the player once.
 */
using UnityEngine;

public class ShuiE : MonoBehaviour
{
	private void Start()
	{
		this.player = GameObject.FindWithTag("Player").GetComponent<Player>();
	}

	private void Update()
	{
		this.xP = GameObject.Find("Player").GetComponent<Transform>().position.x;
		this.xS = base.transform.position.x;
		if (this.Hp <= 0.1f)
		{
			Destroy(base.gameObject, 2f);
			this.Speed = 0f;
			this.ani.SetBool("isdie", true);
			// rewardToGive limits the reward to the first dying frame. Random.Range(1, 200) yields
			// 1 to 199, so Qingbaoshi is set with odds of 1 in 199, and the player's STAMax and
			// LanMax each rise by 1.
			if (this.rewardToGive)
			{
				if (Random.Range(1, 200) == 2)
				{
					GameObject.Find("BaoshiT").GetComponent<BaoshiManager>().Qingbaoshi = true;
				}
				GameObject.Find("Player").GetComponent<Player>().STAMax++;
				GameObject.Find("Player").GetComponent<Player>().LanMax++;
				this.rewardToGive = false;
				return;
			}
		}
		else
		{
			this.dis = Vector2.Distance(base.transform.position, this.player.transform.position);
			// Hp of exactly 100 means never hit, so the enemy wanders. It picks 1 to 3 (left,
			// right, stand) and holds that pick for a whole 1 to 4 s, since delay takes an int
			// from Random.Range(1, 5).
			if (this.Hp == 100)
			{
				this.delay -= Time.deltaTime;
				if (this.delay <= 0f)
				{
					this.choice = Random.Range(1, 4);
					this.delay = Random.Range(1, 5);
				}
				if (this.choice == 1f)
				{
					Vector3 localScale = base.transform.localScale;
					localScale.x = 1f;
					base.transform.localScale = localScale;
					this.Speed = 1f;
					base.transform.Translate(Vector3.left * this.Speed * Time.deltaTime);
				}
				else if (this.choice == 2f)
				{
					Vector3 localScale = base.transform.localScale;
					localScale.x = -1f;
					base.transform.localScale = localScale;
					this.Speed = 1f;
					base.transform.Translate(Vector3.right * this.Speed * Time.deltaTime);
				}
				else if (this.choice == 3f)
				{
					this.Speed = 0f;
				}
			}
			if (this.Hp != 100)
			{
				float offset = this.xS - this.xP;
				// It chases only while the sideways gap is at least 1, so it stops within 1 unit
				// of the player's x.
				if (offset >= 1f)
				{
					Vector3 localScale = base.transform.localScale;
					localScale.x = 1f;
					base.transform.localScale = localScale;
					this.Speed = 1f;
					base.transform.Translate(Vector2.left * this.Speed * Time.deltaTime);
				}
				if (offset <= -1f)
				{
					Vector3 localScale = base.transform.localScale;
					localScale.x = -1f;
					base.transform.localScale = localScale;
					this.Speed = 1f;
					base.transform.Translate(Vector2.right * this.Speed * Time.deltaTime);
				}
				this.tim += Time.deltaTime;
				if (this.player.BasicStamina <= 0f)
				{
					this.Speed = 0f;
				}
				else
				{
					if (this.dis <= 1.0 && this.dis >= -1.0)
					{
						// tim grows twice per frame while within 1 unit, once above and once
						// below, so the 4 s threshold is met after about 2 s close by. The swing
						// flag clears 0.5 s later.
						if (this.tim >= 4f)
						{
							this.ani.SetBool("isattack", true);
							base.Invoke("isattackf", 0.5f);
							this.Speed = 0f;
							this.tim = 0f;
						}
						this.tim += Time.deltaTime;
					}
					this.HitM();
					return;
				}
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.tag == "Player")
		{
			base.Invoke("ishitf", 0.2f);
			base.Invoke("noColor", 0.2f);
			this.Speed = 0f;
			base.GetComponent<SpriteRenderer>().color = Color.red;
			bool flag = true;
			// The knockback target lies 1 unit opposite the walking direction. For example, at x 5
			// with scale -1 (walking right), knockTo.x becomes 4.
			if (base.transform.localScale.x == -1f && flag)
			{
				this.knockTo.x = base.transform.position.x - 1f;
				flag = false;
			}
			if (base.transform.localScale.x == 1f && flag)
			{
				this.knockTo.x = base.transform.position.x + 1f;
				flag = false;
			}
			this.hitm = true;
			GameObject.Find("Player").GetComponent<Player>().LanO();
			this.Hp -= 20;
			this.ani.SetBool("ishit", true);
		}
		if (collision.tag == "PlayerSkill")
		{
			base.Invoke("ishitf", 0.2f);
			base.Invoke("noColor", 0.2f);
			this.Speed = 0f;
			base.GetComponent<SpriteRenderer>().color = Color.red;
			bool flag2 = true;
			if (base.transform.localScale.x == -1f && flag2)
			{
				this.knockTo.x = base.transform.position.x - 2f;
				flag2 = false;
			}
			if (base.transform.localScale.x == 1f && flag2)
			{
				this.knockTo.x = base.transform.position.x + 2f;
				flag2 = false;
			}
			this.hitm = true;
			// The cast binds before the division, so LanMax 10.9 becomes 10, and 10 / 3 costs 3
			// Hp.
			this.Hp -= (int)GameObject.Find("Player").GetComponent<Player>().LanMax / 3;
			this.ani.SetBool("ishit", true);
		}
	}

	public void ShuiEhit()
	{
		// dis comes from the last Update, and IshitshuiE is called only within 1 unit.
		if (this.dis <= 1f)
		{
			GameObject.Find("Player").GetComponent<Player>().IshitshuiE();
		}
	}

	private void ishitf()
	{
		this.ani.SetBool("ishit", false);
	}

	private void isattackf()
	{
		this.ani.SetBool("isattack", false);
	}

	private void noColor()
	{
		base.GetComponent<SpriteRenderer>().color = Color.white;
	}

	private void HitM()
	{
		// Slides at 9 units per second until knockTo.x is reached or passed, so a 1-unit push
		// takes about 0.11 s. This is called only from the chase branch while the player has
		// stamina.
		if (base.transform.localScale.x == -1f)
		{
			if (this.hitm)
			{
				this.hitmo();
			}
			if (base.transform.position.x <= this.knockTo.x)
			{
				this.hitm = false;
			}
		}
		if (base.transform.localScale.x == 1f)
		{
			if (this.hitm)
			{
				this.hitmo1();
			}
			if (base.transform.position.x >= this.knockTo.x)
			{
				this.hitm = false;
			}
		}
	}

	private void hitmo()
	{
		base.transform.Translate(Vector2.left * 9f * Time.deltaTime);
	}

	private void hitmo1()
	{
		base.transform.Translate(Vector2.right * 9f * Time.deltaTime);
	}

	private void sp0()
	{
		this.Speed = 0f;
	}

	private Player player;

	public Animator ani;

	public float tim;

	private float xP;

	private float xS;

	private Vector3 knockTo;

	private bool hitm;

	public float dis;

	private int Hp = 100;

	private float Speed = 1f;

	private float delay = 1f;

	private float choice = 3f;

	private bool rewardToGive = true;
}
