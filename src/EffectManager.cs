/*
 * Drives a four-step combo on an Animator from J presses. Each press raises the next of the bools
 * is1 to is4 and schedules its reset 0.2 s later, cycling count through 0, 1, 2 and 3. timeLine
 * counts seconds since the last press, and a press after a gap of 1 s or more restarts the chain
 * at is1.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		this.timeLine += Time.deltaTime;
		if (Input.GetKeyDown(KeyCode.J))
		{
			// The gap check comes first, so a slow press starts at is1 whatever count holds, and
			// the next quick press then plays is2.
			if (this.timeLine >= 1f)
			{
				base.Invoke("Is1f", 0.2f);
				this.anim.SetBool("is1", true);
				this.count = 1f;
				this.Time0();
				return;
			}
			if (this.count == 0f)
			{
				base.Invoke("Is1f", 0.2f);
				this.anim.SetBool("is1", true);
				this.count = 1f;
				this.timeLine = 0f;
				this.timeLine += Time.deltaTime;
				return;
			}
			if (this.count == 1f)
			{
				base.Invoke("Is2f", 0.2f);
				this.anim.SetBool("is2", true);
				this.count = 2f;
				this.timeLine = 0f;
				this.timeLine += Time.deltaTime;
				return;
			}
			if (this.count == 2f)
			{
				base.Invoke("Is3f", 0.2f);
				this.anim.SetBool("is3", true);
				this.count = 3f;
				this.timeLine = 0f;
				this.timeLine += Time.deltaTime;
				return;
			}
			if (this.count == 3f)
			{
				base.Invoke("Is4f", 0.2f);
				this.anim.SetBool("is4", true);
				this.count = 0f;
				this.timeLine = 0f;
				this.timeLine += Time.deltaTime;
			}
		}
	}

	private void Is1f()
	{
		this.anim.SetBool("is1", false);
	}

	private void Is2f()
	{
		this.anim.SetBool("is2", false);
	}

	private void Is3f()
	{
		this.anim.SetBool("is3", false);
	}

	private void Is4f()
	{
		this.anim.SetBool("is4", false);
	}

	private void Time0()
	{
		this.timeLine = 0f;
	}

	public Animator anim;

	public float timeLine;

	public float count;
}
