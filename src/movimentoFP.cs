/*
 * Moves the player while the saved "bateu" flag is "false". Each physics step sets z forward by
 * deslocamento and pushes sideways with a force from device tilt. Taps on "acelerador" or "freio"
 * start a coroutine that raises or lowers deslocamento, and releasing the tap starts a slower
 * decay. StopAllCoroutines runs before each start, so only one ramp changes deslocamento at a
 * time.
 */
using UnityEngine;
using System.Collections;

public class movimentoFP : MonoBehaviour {
	public float movimentoZ;	
	public Vector3 movimento;
	public float horizontal;
	public float vertical;
	public float speed;
	public float deslocamento;
	public float deslocamentoMaximo;
	public bool empinando;
	public float posAtual;
	public GameObject acelerando;
	public AudioClip freiando;
	bool apertou, soltou;
	// Use this for initialization
	void Start () {
		PlayerPrefs.SetString("bateu","false");
	}
	
	void FixedUpdate (){ //USANDO O RIGIDBODY
	if(PlayerPrefs.GetString("bateu") == "false")
	{
      posAtual = horizontal;	
		
		// Forward motion is written straight into position from movimentoZ, not driven by the
		// rigidbody.
		movimentoZ = movimentoZ + deslocamento;
		
		transform.position = new Vector3(transform.position.x,transform.position.y,movimentoZ);
		
     // Tilt is roughly -1 to 1, so a tilt of 0.5 with speed 10 pushes with a force of 5 along x.
     horizontal = Input.acceleration.x;
	 posAtual = posAtual + horizontal;
     movimento = new Vector3 (horizontal, 0.0f, 0.0f);
	 

	 rigidbody.AddForce(movimento * speed);
		
		
		
		
		if(apertou)
		{
			RaycastHit hit;
			 Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if(Physics.Raycast(ray, out hit))
            {
				if(hit.transform.tag == "acelerador")
				{
					audio.Stop();
					acelerando.gameObject.SetActive(true);
				StopAllCoroutines();
				StartCoroutine(acelerar());
				}
				if(hit.transform.tag == "freio")
				{
					audio.Stop();
					acelerando.gameObject.SetActive(false);
					audio.PlayOneShot(freiando);
				StopAllCoroutines();
				StartCoroutine(freiar());
				}
			}
		}
		
		if(soltou)
		{
			acelerando.gameObject.SetActive(false);
			audio.Play();
		StopAllCoroutines();
		StartCoroutine(desacelerar());
		}
	   }
	// Flags are cleared every step, even while crashed, so old taps aren't replayed later.
	apertou = soltou = false;
	}
	
	// A tap lasts one frame, which may have no physics step, so Update keeps it for the next FixedUpdate.
	void Update (){
		apertou = apertou || Input.GetMouseButtonDown(0);
		soltou = soltou || Input.GetMouseButtonUp(0);
	}
	
	void OnTriggerEnter(Collider other) {
		// Only the animation plays here, and "bateu" is not changed.
		if(other.tag == "obs")
		 animation.Play("crash");
	}
	
	IEnumerator pararCorrida()
	{
	yield return new WaitForSeconds(2);
	}
	
	IEnumerator acelerar()
	{
		while(deslocamento < deslocamentoMaximo)
		{
		// A 0.001-second wait resumes at most once per frame, so the speed rises by about 0.2 per
		// second until it reaches deslocamentoMaximo.
		yield return new WaitForSeconds(0.001f);
		deslocamento = deslocamento + (0.2f * Time.deltaTime);
		}
	}
	
		IEnumerator desacelerar()
	{
		while(deslocamento > 0.1f)
		{
		yield return new WaitForSeconds(0.001f);
		// The fixed step makes the decay depend on frame rate: at 60 fps it drops about 0.12 per
		// second, and it stops near 0.1.
		deslocamento = deslocamento - 0.002f;
		}
	}
	
	
	IEnumerator freiar()
	{
		while(deslocamento > 0.1f)
		{
		yield return new WaitForSeconds(0.001f);
		// Braking lowers the speed by about 0.2 per second, which is faster than coasting below
		// 100 fps.
		deslocamento = deslocamento - (0.2f * Time.deltaTime);
		}
	}
}
