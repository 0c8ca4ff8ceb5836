/*
 * Builds the achievement list, cloning the BouderArchivment template under Grid once per entry in
 * WaveController.archis. Each clone gets its index, name, description, reward amount and a coin or
 * diamond icon; other reward names keep the template's sprite. Calling InitArchivment again adds a
 * second set of rows.
 */
using UnityEngine;
using UnityEngine.UI;
public class ArchivmentPanel : MonoBehaviour {
    public BouderArchivment ba;
    public GameObject Grid;
    public ScrollRect sr;
    BouderArchivment _ba;
    public void InitArchivment () {
        for (int i = 0; i < WaveController.archis.Count; i++) {
            _ba = Instantiate(ba);
            _ba.index = i;
            _ba.transform.parent = Grid.transform;
            _ba.transform.localScale = new Vector2(1, 1);
            _ba.nameText.text = WaveController.archis[i].name;
            _ba.desText.text = WaveController.archis[i].des;
            _ba.getText.text = "" + WaveController.archis[i].numberget;
            switch (WaveController.archis[i].namereward) {
                case "coin":
                    _ba.displayrewardImg.sprite = MenuController.mc.resourcessp[0];
                    break;
                case "diamond":
                    _ba.displayrewardImg.sprite = MenuController.mc.resourcessp[1];
                    break;
            }
        }
    }
}
