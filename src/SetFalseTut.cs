/*
 * ClickTut deactivates the GameObject assigned to myparent, hiding everything beneath it.
 */
using UnityEngine;

public class SetFalseTut : MonoBehaviour
{
    public GameObject myparent;
    public void ClickTut()
    {
        myparent.SetActive(false);
    }
}
