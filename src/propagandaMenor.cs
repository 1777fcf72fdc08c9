using UnityEngine;
using System.Collections;

[System.Serializable]
//UTILIZADO PARA CHAMAR AS PROPAGANDAS DO OUTRO GAME
public class propagandaMenor : MonoBehaviour {
	public GameObject prop1;
	public GameObject prop2;
	void Start () {
		prop1.gameObject.SetActive(true);
		StartCoroutine(carrosel());
	}

	public IEnumerator carrosel(){
		int i;
		// Ten swaps of 4 s each, about 40 s in total. Even passes show prop1 and odd passes show
		// prop2, so prop2 stays on at the end.
		for(i=0;i<10;i++){//FORZINHO MAGICO QUE TROCA AS PROPAGANDAS
		if(i%2==0){
			prop1.gameObject.SetActive(true);
			prop2.gameObject.SetActive(false);
		}
		else{
			prop2.gameObject.SetActive(true);
			prop1.gameObject.SetActive(false);
		}
		yield return new WaitForSeconds(4);
		}
		
	}
	public void baixarGame(){//AQUI DA TELA CHAMA A OUTRA LOJA OU APLICATIVO
		Application.OpenURL("market://details?id=com.elrevel.sniper.shot.hero");
	}
}
