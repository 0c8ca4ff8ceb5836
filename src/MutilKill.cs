/*
 * Shows a kill-combo counter with text and blood animations, reached by callers through the static
 * _mtk set in Start. Each Combo call restarts the animations and a 3-second window, and Update
 * hides everything and resets the count once that window runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class MutilKill : MonoBehaviour
{
	private float timer;

	private bool isCheck;

	public int numEn;

	public Text txtCombo;

	public Animator combo1;

	public Animator combo2;

	public Animator blood;

	public static MutilKill _mtk;

	private void Start()
	{
		MutilKill._mtk = this;
	}

	private void Update()
	{
		if (this.timer > 0f)
		{
			this.timer -= Time.deltaTime;
		}
		else
		{
			this.combo1.gameObject.SetActive(false);
			this.combo2.gameObject.SetActive(false);
			this.blood.gameObject.SetActive(false);
			this.numEn = 0;
		}
	}

	public void Combo()
	{
		this.combo1.Play("txtCombo", 0, 0f);
		this.combo2.Play("txtNumberCombo", 0, 0f);
		this.blood.Play("bloodCombo", 0, 0f);
		this.combo1.gameObject.SetActive(true);
		this.combo2.gameObject.SetActive(true);
		this.blood.gameObject.SetActive(true);
		// On the first call the count becomes 1 and the timer is not positive, so it stays 1; a
		// call inside the window adds one, so three quick calls show 3.
		if (this.numEn == 0)
		{
			this.numEn = 1;
		}
		if (this.timer > 0f)
		{
			this.numEn++;
		}
		this.txtCombo.text = string.Empty + this.numEn;
		this.timer = 3f;
	}
}
