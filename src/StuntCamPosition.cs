using UnityEngine;

public class StuntCamPosition : MonoBehaviour
{
	private GameObject Car;

	// Start is called before the first frame update
	private void Start()
	{
	}

	private void FixedUpdate()
	{
		this.Car = FindObjectOfType<EVP.VehicleController>().gameObject;
	}

	// Update is called once per frame
	private void Update()
	{
		// World-space offset that ignores the car's rotation: car at (0,0,0) gives (-2,2,-6).
		transform.position = Car.transform.position - new Vector3 (2f, -2f, 6f);
	}
}
