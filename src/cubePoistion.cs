using UnityEngine;

public class cubePoistion : MonoBehaviour
{
	private GameObject Car;

	// Start is called before the first frame update
	private void Start()
	{
	}

	private void FixedUpdate(){
		this.Car = FindObjectOfType<EVP.VehicleController>().gameObject;
	}

	// Update is called once per frame
	private void Update()
	{
		// Offset is world space: car at (0,0,0) puts marker at (0,2.3,-1).
		transform.position = Car.transform.position - new Vector3(0f,-2.3f,1f);
	}
}
