/*
 * Stretches a background to fill the orthographic camera view, keeps it following the camera
 * within x of -3.9 to 3.9, and scrolls its texture sideways while the character moves. All of this
 * runs only while the health bar is above zero, and scrolling stops during specials, buffs,
 * attacks and collisions.
 */
using UnityEngine;

public class ScrollMap : MonoBehaviour
{
	public Renderer render;

	public static ScrollMap _scroll;

	private float pos;

	public float speed;

	private void OnEnable()
	{
		Renderer bgRenderer = base.GetComponent<Renderer>();
		float width = bgRenderer.bounds.size.x;
		float height = bgRenderer.bounds.size.y;
		float viewHeight = Camera.main.orthographicSize * 2f;
		// Width follows from the aspect ratio: orthographic size 5 on a 1920x1080 screen gives
		// height 10 and width about 17.78.
		float viewWidth = viewHeight / Screen.height * Screen.width;
		float scaleX = viewWidth / width;
		float scaleY = viewHeight / height;
		base.transform.localScale = new Vector3(scaleX, scaleY, 1f);
	}

	private void Start()
	{
		// Order -10 draws it behind renderers with a higher order in the same sorting layer.
		this.render.GetComponent<Renderer>().sortingOrder = -10;
		ScrollMap._scroll = this;
	}

	private void Update()
	{
		if (GameControler._gc.healthBar.value > 0f)
		{
			this.BgMove();
			// Scrolling needs the background strictly inside -3.9 to 3.9, so once clamped at an
			// edge it stops scrolling.
			if (CharAnimCtrl.ca.dir > 0 && !CharControl._char.chkSpecial1 && !CharControl._char.chkSpecial2 && !CharControl._char.chkSpecial3 && base.transform.position.x > -3.9f && base.transform.position.x < 3.9f && !CharControl._char.chkBuffDame && !CharControl._char.chkBuffShield)
			{
				this.Go(1);
			}
			if (CharAnimCtrl.ca.dir < 0 && !CharControl._char.chkSpecial1 && !CharControl._char.chkSpecial2 && !CharControl._char.chkSpecial3 && base.transform.position.x > -3.9f && base.transform.position.x < 3.9f && !CharControl._char.chkBuffDame && !CharControl._char.chkBuffShield)
			{
				this.Go(-1);
			}
		}
	}

	public void BgMove()
	{
		// Moves at most 2 units per frame toward the camera's x; the clamps below hold x within
		// -3.9 to 3.9.
		base.transform.position = Vector3.MoveTowards(base.transform.position, new Vector3(Camera.main.transform.position.x, base.transform.position.y, base.transform.position.z), 2f);
		if (base.transform.position.x > 3.9f)
		{
			base.transform.position = new Vector3(3.9f, base.transform.position.y, base.transform.position.z);
		}
		if (base.transform.position.x < -3.9f)
		{
			base.transform.position = new Vector3(-3.9f, base.transform.position.y, base.transform.position.z);
		}
	}

	public void Go(int i)
	{
		if (!CharControl._char.chkattac && !CharAnimCtrl.ca.chkCollision)
		{
			this.pos += this.speed * i;
			// Keeps the offset wrapping: 0.98 plus a speed of 0.05 gives 1.03, stored as 0.03.
			if (this.pos > 1f)
			{
				this.pos -= 1f;
			}
			this.render.material.mainTextureOffset = new Vector2(this.pos, 0f);
		}
	}
}
