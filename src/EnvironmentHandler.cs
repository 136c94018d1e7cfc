/*
 * Menu buttons: one loads MainMenu, the other stores the chosen environment index in
 * GameConstants.enviormentNo and loads BusSelection.
 */
using UnityEngine;

public class EnvironmentHandler : MonoBehaviour {

	void Start () {
	
	}
	

	void Update () {
	
	}


	public void BackButtonClicked()		{
		Application.LoadLevel ("MainMenu");
	}


	public void EnvironmentButtonClicked(int index)		{
		GameConstants.enviormentNo = index;
		Application.LoadLevel ("BusSelection");
	}

}
