using UnityEngine;
using System.Collections;

[System.Serializable]

//UTILIZADO NO MOVIMENTO DO PLAYER
public class movimentoPlayer : MonoBehaviour {
	public float movimentoZ;//Aqui declaramos as variaveis de deslocamento da moto do player
	public Vector3 movimento;
	public float horizontal;
	public float vertical;
	public float speed;
	public float deslocamento;
	public float deslocamentoMaximo;
	public bool empinando;
	public float posAtual;

	public GameObject acelerando;//Esse é um controle virtual que fica na tela de game, aqui declaramos essas variaveis
	public AudioClip freiando;

	#region Start e Update
	void Start () {
		// Cleared at start because Update only moves the bike while "bateu" reads "false"; any
		// other value stops all movement and input.
		PlayerPrefs.SetString("bateu","false");
		audio.Play();
	}

	void Update () {
		if(PlayerPrefs.GetString("bateu")=="false"){
		// Keeps last frame's tilt before horizontal is overwritten below, so posAtual becomes
		// previous plus current tilt.
		posAtual=horizontal;
		// Forward travel is deslocamento units per frame, written straight to the transform rather
		// than through the rigidbody.
		this.movimentoZ+=deslocamento;
		Vector3 posicao = this.transform.position;
		posicao.z=this.movimentoZ;
		this.transform.position=posicao;
		this.horizontal=Input.acceleration.x;//Pega o movimento do acelerometro e seta no eixo x de movimento
		
		posAtual+=horizontal;
		 // True only when the previous tilt was negative and the current one is below -0.15. With
		 // -0.2 then -0.3, posAtual is -0.5, so "left" plays.
		 if(posAtual<horizontal && horizontal <-0.15f){//...O valor negativo vai para esquerda, enquanto o positivo vai para direita
            this.animation["left"].speed = 1.5f;
            this.animation.Play("left");
        }
        // Mirror of the left case: previous tilt positive and current above 0.15.
        if(posAtual>horizontal && horizontal >0.15f) {
            this.animation["rigth"].speed = 1.5f;
              this.animation.Play("rigth");
        }
		//Aqui nos pegamos esses dados lidos e repassamos pro movimento do personagem
		this.movimento = new Vector3 (this.horizontal, 0, 0);//Movimento no eixo X, e gera força em cima da variavel
		this.rigidbody.AddForce(this.movimento * this.speed);//para ele virar, fica mudando os valores de X pra ir pra esquerda e direita virando o celular

		if(Input.GetMouseButtonDown(0)){//Estabelece dois comandos pros controles virtuais, ou seja, o toque dos botoes de aceleração e freio
			var hit = new RaycastHit();//Rayos para leitura de pixels na tela onde clica
			var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit)) {
				if(hit.transform.tag=="acelerador"){//...inclusive um controle virtual com a animação
					audio.Stop();
					acelerando.gameObject.SetActive(true);
					// Each control stops the change to deslocamento that the last one started.
					StopAllCoroutines();
					StartCoroutine(acelerar());
				}
				
				if(hit.transform.tag=="freio"){//...inclusive um controle virtual onde acontece tambem o som de frear
					audio.Stop();
					acelerando.gameObject.SetActive(false);
					audio.PlayOneShot(freiando);
					StopAllCoroutines();
					StartCoroutine(freiar());
				}
			}
		}
		if(Input.GetMouseButtonUp(0)){//Estabelece se o toque terminou, ou seja, o gesto de soltar o botão
			acelerando.gameObject.SetActive(false);
			audio.Play();
			StopAllCoroutines();
			StartCoroutine(desacelerar());// E deixa ele desacelerar

		}
		
	}
	}
#endregion
	public IEnumerator acelerar () {
		while(deslocamento<deslocamentoMaximo){//Aqui inicia o coldown de aceleração até chegar no deslocamento maximo designado
			// A wait shorter than one frame makes each loop step run about once per frame. It
			// counts scaled time, so it holds while the game is paused.
			yield return new WaitForSeconds(0.001f);
		deslocamento += 0.2f * Time.deltaTime;
		}
	}

////////////////////////////////// DESACELERAR E FREIAR
	public IEnumerator desacelerar () {//...AQUI inicia o coldown de desaceleração até chegar no deslocamento minimo designado
	while (deslocamento > 0.1f){
			yield return new WaitForSeconds(0.001f);
		// This is a fixed step per frame: from 0.5 down to 0.1 takes 200 steps.
		deslocamento -= 0.002f;
		}
	}
	
	public IEnumerator freiar () {//...AQUI inicia o coldown de freio até chegar no deslocamento
	while (deslocamento > 0.1f){
			yield return new WaitForSeconds(0.001f);
		// Braking is 0.5 per second, 2.5 times the rate of acceleration.
		deslocamento -= 0.5f * Time.deltaTime;
		}
	}
	

	public IEnumerator pararCorrida () {
	yield return new WaitForSeconds(4);

	}
}
