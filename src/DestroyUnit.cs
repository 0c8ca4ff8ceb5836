/*
 * On enable, waits for the length of the animator's current state on layer 0 and then deactivates
 * the object so it can be reused. Without an animator, the object stays active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyUnit : MonoBehaviour {
    public Animator anim;
    void OnEnable () {
        StartCoroutine(destroy());
    }
    IEnumerator destroy () {
        if (anim != null) {
            yield return new WaitForSeconds(anim.GetCurrentAnimatorStateInfo(0).length);
            gameObject.SetActive(false);
        }
    }
}
