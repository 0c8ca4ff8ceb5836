/*
 * Puts the character's damage, truncated to an integer, into the hit text each time enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class NbHit : MonoBehaviour
{
	public Text txtHit;

	public static NbHit _nb;

	private void OnEnable()
	{
		this.txtHit.text = string.Empty + (int)CharControl._char.dameChar;
	}

	private void Start()
	{
		NbHit._nb = this;
	}
}
