/*
 * Turns on one of three map objects at scene start, chosen by mission-number band or a specific
 * raid value.
 */
using UnityEngine;

public class MapControl : MonoBehaviour
{
	public GameObject map1;

	public GameObject map2;

	public GameObject map3;

	private void Start()
	{
		// The tests run in order, so mission 25 skips the first and shows map2; mission 60 or more
		// with another raid value shows none.
		if (MenuController.currentMission < 20 || MenuController.currentMissionRaid == 9)
		{
			this.map1.SetActive(true);
		}
		else if (MenuController.currentMission < 40 || MenuController.currentMissionRaid == 29)
		{
			this.map2.SetActive(true);
		}
		else if (MenuController.currentMission < 60 || MenuController.currentMissionRaid == 49)
		{
			this.map3.SetActive(true);
		}
	}
}
