/*
 * When a collider tagged "jogador" enters this trigger, spawns terreno2 at posGer's position and
 * rotation. It then destroys this object 10 seconds later.
 */
using UnityEngine;
using System.Collections;

public class geraCenario : MonoBehaviour {

	public GameObject terreno2;
	public GameObject posGer;
	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter(Collider other) {
		if(other.tag == "jogador")
		{
		
		Instantiate(terreno2, posGer.transform.position,posGer.transform.rotation);
		StartCoroutine(destruirCen());
		}
	}
	
	IEnumerator destruirCen()
	{
	// Another entry before the delay ends spawns another copy and starts a second timer.
	yield return new WaitForSeconds(10);
	Destroy(gameObject);
	}
}
