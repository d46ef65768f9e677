/*
 * Serializable snapshot of the Jogador fields that are saved. The constructor copies each field,
 * and joiasColetadas shares the player's array reference.
 */
using UnityEngine;

[System.Serializable]
public class DadosJogo {

	public int frogoCor;
	
	public int fase;
	
	public int[] joiasColetadas;

	// 0 - Nao aceitou, 1 - Aceitou
	public int politicaAceita;

	// 0 Desligou, 1 Ligou
	public int somLigado;

	public float dificuldade;

	public DadosJogo (Jogador jogador) {
		frogoCor = jogador.frogoCor;
		fase = jogador.fase;
		joiasColetadas = jogador.joiasColetadas;
		politicaAceita = jogador.politicaAceita;
		somLigado = jogador.somLigado;
		dificuldade = jogador.dificuldade;
	}
}
