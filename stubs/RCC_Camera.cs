// Stand-in for the vehicle asset's car camera: it only keeps the car it follows.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
	public GameObject playerCar;

	public void SetPlayerCar (GameObject player)
	{
		playerCar = player;
	}
}
