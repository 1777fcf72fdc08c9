/*
 * Drives the main menu. Half a second after start it shows the propaganda panel. Taps are raycast:
 * "play" spawns the fade object and loads "menuEscolha" two seconds later, "carparking" opens a
 * store page and hides the panel after one second, and "fecha" hides the panel at once.
 */
using UnityEngine;
using System.Collections;

public class menu : MonoBehaviour {
	
	public GameObject fade;
	public GameObject propaganda;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine(inicia());
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			 Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if(Physics.Raycast(ray, out hit))
            {
				if(hit.transform.tag == "play")
				{
				StartCoroutine(fadeT());
				}
				
				if(hit.transform.tag == "carparking")
				{
				StartCoroutine(selecionaProp());
				}
				
				if(hit.transform.tag == "fecha")
				{
				propaganda.gameObject.SetActive(false);
				}
			
			}
	    }
	}
	
	IEnumerator fadeT()
	{
	Instantiate(fade, transform.position,transform.rotation);
	// The wait gives the spawned fade time to play before the level changes.
	yield return new WaitForSeconds(2);
	Application.LoadLevel("menuEscolha");
	}
	
	IEnumerator inicia()
	{
	yield return new WaitForSeconds(0.5f);
	propaganda.gameObject.SetActive(true);
	}
	
	
	IEnumerator selecionaProp()
	{
		// OpenURL hands the link to the platform, and the panel is hidden one second later.
		Application.OpenURL("market://details?id=com.norlador.rally.racing");
 		yield return new WaitForSeconds(1);
		propaganda.gameObject.SetActive(false);
	}
}
