/*
 * Runs the end-of-run screen. A tap is raycast into the scene, and a hit on a "retry" or "menu"
 * object plays the loading animation and engine sound. After 0.9 seconds it asks sceneLoader to
 * load a level. Retry builds the level name from the saved "fase" number and "view" string, so
 * fase 2 with view "perto" loads "fase2_perto". Start resets the saved "bateu" flag.
 */
using UnityEngine;
using System.Collections;

public class final_cena : MonoBehaviour {
	public GameObject telaLoading;
	public AudioClip motoSom;
	public GameObject sceneLoader;
	// Use this for initialization
	void Start () {
		// movimentoFP only moves the player while "bateu" is "false", so it is reset here before
		// any level is reloaded.
		PlayerPrefs.SetString("bateu","false");
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			 Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            // Only the first collider the ray hits is checked, and a tap on empty space does
            // nothing.
            if(Physics.Raycast(ray, out hit))
            {
			 if(hit.transform.tag == "retry")
				{
			telaLoading.animation.Play();
			audio.PlayOneShot(motoSom);
					StartCoroutine(fases());
				}
				if(hit.transform.tag == "menu")
				{
			telaLoading.animation.Play();
			audio.PlayOneShot(motoSom);
					StartCoroutine(menus());
				}
			
			}
		}
	}
	
	IEnumerator fases()
	{
		// The delay lets the loading animation and sound start before the scene is swapped.
		yield return new WaitForSeconds(0.9f);
		// If "fase" is not 1 to 3, or "view" is not one of the three names, nothing is loaded and
		// the screen stays as it is.
		if(PlayerPrefs.GetInt("fase") == 1)
		{
			if(PlayerPrefs.GetString("view") == "longe")
				carregarFase("fase1_longe");
			
			if(PlayerPrefs.GetString("view") == "perto")
				carregarFase("fase1_perto");
			
			if(PlayerPrefs.GetString("view") == "fps")
				carregarFase("fase1_fps");
			
		}
		
		if(PlayerPrefs.GetInt("fase") == 2)
		{
			if(PlayerPrefs.GetString("view") == "longe")
				carregarFase("fase2_longe");
			
			if(PlayerPrefs.GetString("view") == "perto")
				carregarFase("fase2_perto");
			
			if(PlayerPrefs.GetString("view") == "fps")
				carregarFase("fase2_fps");
			
		}
		
		if(PlayerPrefs.GetInt("fase") == 3)
		{
			if(PlayerPrefs.GetString("view") == "longe")
				carregarFase("fase3_longe");
			
			if(PlayerPrefs.GetString("view") == "perto")
				carregarFase("fase3_perto");
			
			if(PlayerPrefs.GetString("view") == "fps")
				carregarFase("fase3_fps");
			
		}
	}
	
	IEnumerator menus()
	{
		yield return new WaitForSeconds(0.9f);
				carregarFase("escolha");
	}
			
	public void carregarFase(string nome)
	{
	// With DontRequireReceiver, no error is raised if no component on sceneLoader has a
	// CarregarFase method.
	sceneLoader.SendMessage("CarregarFase",nome, SendMessageOptions.DontRequireReceiver);
	}
}
