/*
 * Writes the character's current damage, cut to a whole number, into the crit text whenever
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class NbCritHit : MonoBehaviour
{
	public Text txtCritHit;

	public static NbCritHit _nbCrit;

	private void OnEnable()
	{
		this.txtCritHit.text = string.Empty + (int)CharControl._char.dameChar;
	}

	private void Start()
	{
		NbCritHit._nbCrit = this;
	}
}
