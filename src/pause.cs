using UnityEngine;
using System.Collections;

[System.Serializable]

public class pause : MonoBehaviour {
	public bool isPaused;
	public GameObject menuPause;//Declaramos variaveis que serão usadas no menu de pause
	public GameObject carro;
	public AudioClip select;
	public GameObject ads;

	void Start () {
		StartCoroutine(iniciar());
	}

	public void pauseunpause(){

		this.isPaused = !this.isPaused;//Para o jogo e coloca o menu de pause em funcionamento
		if (this.isPaused) {
			Instantiate (this.ads, this.transform.position, this.transform.rotation);//Instancia o objeto de ads
			// Update keeps running at timeScale 0, but scaled time and physics stop.
			Time.timeScale=0;
			audio.PlayOneShot(select);
			menuPause.gameObject.SetActive(true);
			carro.gameObject.SetActive(false);
		}
		else {//Despausa
			audio.PlayOneShot(select);		
			menuPause.gameObject.SetActive(false);
			Time.timeScale=1;
			carro.gameObject.SetActive(true);
		}
	}

	public void menu(){//Mostra o menu principal
		audio.PlayOneShot(select);
		// timeScale carries over between scenes, so it is reset before loading.
		Time.timeScale=1;
		Application.LoadLevel("escolha");
	}

	public void exitgame(){//sai do jogo
		audio.PlayOneShot(select);
		Application.Quit();
	}
	public void continuegame(){
		Application.LoadLevel("final");
	}

	public IEnumerator iniciar () {
		// Waits so the spawned player clone exists before Find. Values outside 1–6 leave carro as
		// set in the inspector.
		yield return new WaitForSeconds(0.3f);
		int modeloMoto=PlayerPrefs.GetInt("moto");
		if(modeloMoto==1)carro=GameObject.Find("jogador_fps(Clone)");
		if(modeloMoto==2)carro=GameObject.Find("jogador2_fps(Clone)");
		if(modeloMoto==3)carro=GameObject.Find("jogador3_fps(Clone)");
		if(modeloMoto==4)carro=GameObject.Find("jogador4_fps(Clone)");
		if(modeloMoto==5)carro=GameObject.Find("jogador5_fps(Clone)");
		if(modeloMoto==6)carro=GameObject.Find("jogador6_fps(Clone)");
		}
}
