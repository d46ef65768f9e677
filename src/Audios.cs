using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Audios : MonoBehaviour
{
	//Painel da direita
	public Button btnSom;
	public Text btnSomText;

	AudioSource[] sons;

	bool somLigado;
	Jogador jogador;
	bool scriptIniciado;
	bool somIniciado;

	// Use this for initialization
	void Start ()
	{
		jogador = GameObject.Find("Jogador").GetComponent<Jogador>();
      jogador.CarregarJogador();

      //Converte o padrão bool para int
      somLigado = (jogador.somLigado == 1) ? true : false;

      Debug.Log("Audios.cs jogador.CarregarJogador();: " + jogador.somLigado);

      //pegando todos os sons (AudioSources) que existirem como componentes no Audio Manager
      sons = GetComponents<AudioSource>();

      //iniciando com som equalizado em 0
      AudioListener.volume = 0;
	}

	// Update is called once per frame
	void Update ()
	{
      // The saved setting (1 = on) is applied only once, on the first frame after Start has loaded
      // the player.
      if (scriptIniciado == false)
      {
         scriptIniciado = true;
         if (jogador.somLigado == 1)
         {
            AudioListener.volume = 1.0f;
            btnSomText.text = "Desligar Som";
         }
         else
         {
            AudioListener.volume = 0f;
            btnSomText.text = "Ligar Som";
         }
      }

		
	}

	/// <summary>
	/// Only the cached flag changes here, so volume and button text update only when the next
	/// AlternarSom flips from this value.
	/// </summary>
	public void SetSomLigado(bool somLigado)
	{
		this.somLigado = somLigado;
	}
	
	public void AlternarSom()
   {
      // The player is reloaded before saving so the write keeps the other saved fields current.
      jogador.CarregarJogador();
      Debug.Log("Audios.cs AlternarSom jogador.somLigado antes: " + jogador.somLigado);

      // The toggle flips the cached flag, not the value just loaded.
      if (somLigado == true)
		{
			AudioListener.volume = 0f;
			btnSomText.text = "Ligar Som";
			somLigado = false;
		}
		else
		{
			AudioListener.volume = 1f;
			btnSomText.text = "Desligar Som";
			somLigado = true;
		}

      jogador.somLigado = (somLigado == true) ? 1 : 0;
      jogador.SalvarJogador();

      Debug.Log("Audios.cs AlternarSom jogador.somLigado depois: " + jogador.somLigado);
   }

   // Som de fundo do menu e parte da fase
   public void StopFundo()
   {
      sons[0].Stop();
   }

   // Som da manipulacao da projecao
   public void PlayMosca()
   {
      sons[1].Play();
   }

   // Som da manipulacao da projecao
   public void StopMosca()
   {
      sons[1].Stop();
   }

   // Som quando o usuario seleciona um ponto de manipulacao
   public void PlayLingua()
   {
      sons[2].Play();
   }

	// Do som da língua alcançando o inseto
	public void PlayAcerto()
	{
		sons[3].Play();
	}

	// Som da mastigação da mosca na hora que captura o inseto
	public void PlayMastigacao()
	{
		sons[4].Play();
	}

   // Som da manipulacao da projecao em caso de erro
   public void PlayErro()
   {
      sons[5].Play();
   }

	// Som que toca quando passa de fase
	public void PlayPassouDeFase()
	{
		sons[6].Play();
	}

	// Som que toca quando inicia uma fase
	public void PlayInicioDeFase()
	{
		sons[7].Play();
	}

	// Som que toca quando o jogador perde
	public void PlayGameOver()
	{
		sons[8].Play();
	}

	// Som que toca quando captura a mosca dourada / recebe 1000 pts
	public void PlayMoscaDourada()
	{
		sons[9].Play();
	}
	
	// Som que toca quando aparece o peixe para ajudar o usuário a recapturar mosca dourada
	public void PlayPeixe()
	{
		sons[10].Play();
	}
	
	// Som que para quando desaparece o peixe para ajudar o usuário a recapturar mosca dourada
	public void StopPeixe()
	{
		sons[10].Stop();
	}

	IEnumerator IniciarSom()
	{
		// The coroutine waits one second, then toggles the sound once.
		yield return new WaitForSeconds(1);
		AlternarSom();
	}
}
