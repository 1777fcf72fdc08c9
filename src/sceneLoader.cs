/*
 * Loads the scene of the given name through Application.LoadLevel.
 */
using UnityEngine;
using System.Collections;

public class sceneLoader : MonoBehaviour {

	public void CarregarFase(string nome)
	{
		Application.LoadLevel(nome);
	}
}
