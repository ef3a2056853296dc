/*
 * Reacts to tagged triggers: parking completes the mission, GameOver fails it, and a bus stop
 * starts passengers walking. Each trigger is deactivated, firing once.
 */
using UnityEngine;

public class vehicalController : MonoBehaviour
{

	string Parking = "Parking";
	string GameOver = "GameOver";
	string BusStop = "BusStop";
    
	void OnTriggerEnter(Collider Col)
	{
		if (Col.gameObject.CompareTag(Parking))
		{
			Col.gameObject.SetActive(false);
			GamePlayC.MissionComplete = true;
		}
		if(Col.gameObject.CompareTag(GameOver))
		{
			Col.gameObject.SetActive(false);
			GamePlayC.MissionFailed = true;
		}
		if (Col.gameObject.CompareTag(BusStop))
		{
			Col.gameObject.SetActive(false);
			// The flag is static, so all passengers start walking toward the bus.
			passangerController.MoveToward = true;
		}
		
	}
}
