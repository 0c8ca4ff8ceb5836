/*
 * Fades a black sprite from alpha 0.6 by elapsed time each frame, and destroys the object half a
 * second after Start.
 */
using System;
using UnityEngine;

public class Ghost : MonoBehaviour
{
	private float colorT;

	private void Start()
	{
		this.colorT = 0.6f;
		base.gameObject.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, this.colorT);
		UnityEngine.Object.Destroy(base.gameObject, 0.5f);
	}

	private void Update()
	{
		base.gameObject.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, this.colorT);
		this.colorT -= Time.deltaTime;
	}
}
