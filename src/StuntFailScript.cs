/*
 * When a collider tagged "sitcar" enters this trigger, it shows the failure image and halves the
 * time scale. After 1.5 scaled seconds (3 real seconds at 0.5) it hides the image and shows an
 * interstitial, and 0.3 scaled seconds later it opens the game-over dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class StuntFailScript : MonoBehaviour
{
	private bool isgamefail = false;
	public Image failedimage;
	// Start is called before the first frame update
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
		if (isgamefail)
		{
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag.Equals("sitcar"))
		{
			failedimage.enabled = true;
			Time.timeScale = 0.5f;

			Invoke("Gameovershow",1.5f);

			isgamefail = true;
			// Turning off this object's BoxCollider keeps a second entry from restarting the
			// failure sequence.
			gameObject.GetComponent<BoxCollider>().enabled = false;
		}
	}

	public void Gameovershow(){
		failedimage.enabled = false;
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		Invoke("callDialouge",0.3f);
	}

	private void callDialouge(){
		FindObjectOfType<GameplayScript>().ShowGameOver();
	}
}
