/*
 * Sets up level 2. It registers the level with Gerenciador, loads the saved player without
 * clearing gems, and builds 3×3 grids of PH and PV planes that are shared with Gerenciador.
 * moscaInicial is derived from the first cell of each grid. Update only queries whether the phase
 * has started, and the IniciarFase coroutine unpauses the game after a delay.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Fase2 : MonoBehaviour {

	private Jogador jogador;
	private Gerenciador gerenciador;

	private GameObject[] grid_ph = new GameObject[9];
	private GameObject[] grid_pv = new GameObject[9];
	private Vector3 planosEscala;
	private Quaternion pv_rotacao = Quaternion.Euler(90, 90, 0);
	public GameObject PH;
	public GameObject PV;
	private Vector3 ponto_acionado = new Vector3();
	private int estado;
    private const float VELOCIDADE = 1;
    private const float FATOR_DE_ESCALA = 1;
	/// <summary>
	/// Starts at 12, past the six tutorial slots.
	/// </summary>
	private int numeroTutorial = 12;
	private Vector3 moscaInicial = new Vector3();
	private Canvas[] tutoriais = new Canvas[6];

	void Start () {
		jogador = GameObject.Find("Jogador").GetComponent<Jogador>();
		gerenciador = jogador.GetComponent(typeof(Gerenciador)) as Gerenciador;
		gerenciador.SetVariaveisDaFase (2, 9, 10f, 19);
		// 1/30, about 0.033, smaller than level 1's 0.05 so three cells fit per side.
		float escala = 1f / (3f * 10f);
		planosEscala = new Vector3(escala, escala, escala);
		jogador.CarregarJogador();
		Monta_Grid ();
		// With deslocamento = 1/6 this gives (1/6, 1/6, -1/3).
		moscaInicial = new Vector3(grid_ph[0].transform.position.x, grid_pv[0].transform.position.y, grid_ph[0].transform.position.z);
	}

	void Update() {
		gerenciador.IsFaseIniciada();
	}

	private void Monta_Grid()  {
		// Half of scale × 10: (1/30) × 10 / 2 = 1/6. Cell centres land at 1/6, 1/2 and 5/6 along
		// the row axis, and at -1/3, 0 and 1/3 across it.
		float deslocamento = planosEscala.x * 10 / 2;

		grid_ph[0] = Instantiate(PH, new Vector3(deslocamento, 0f, -deslocamento * 2), Quaternion.identity);
		grid_ph[1] = Instantiate(PH, new Vector3(deslocamento, 0f, 0), Quaternion.identity);
		grid_ph[2] = Instantiate(PH, new Vector3(deslocamento, 0f, deslocamento * 2), Quaternion.identity);

		grid_ph[3] = Instantiate(PH, new Vector3(deslocamento * 3, 0f, -deslocamento * 2), Quaternion.identity);
		grid_ph[4] = Instantiate(PH, new Vector3(deslocamento * 3, 0f, 0), Quaternion.identity);
		grid_ph[5] = Instantiate(PH, new Vector3(deslocamento * 3, 0f, deslocamento * 2), Quaternion.identity);

		grid_ph[6] = Instantiate(PH, new Vector3(deslocamento * 5, 0f, -deslocamento * 2), Quaternion.identity);
		grid_ph[7] = Instantiate(PH, new Vector3(deslocamento * 5, 0f, 0), Quaternion.identity);
		grid_ph[8] = Instantiate(PH, new Vector3(deslocamento * 5, 0f, deslocamento * 2), Quaternion.identity);

		for(int i = 0; i < grid_ph.Length; i++) {
			grid_ph[i].transform.localScale = planosEscala;
		}

		grid_pv[0] = Instantiate(PV, new Vector3(0f, deslocamento, -deslocamento * 2), Quaternion.identity);
		grid_pv[1] = Instantiate(PV, new Vector3(0f, deslocamento, 0), Quaternion.identity);
		grid_pv[2] = Instantiate(PV, new Vector3(0f, deslocamento, deslocamento * 2), Quaternion.identity);

		grid_pv[3] = Instantiate(PV, new Vector3(0f, deslocamento * 3, -deslocamento * 2), Quaternion.identity);
		grid_pv[4] = Instantiate(PV, new Vector3(0f, deslocamento * 3, 0), Quaternion.identity);
		grid_pv[5] = Instantiate(PV, new Vector3(0f, deslocamento * 3, deslocamento * 2), Quaternion.identity);

		grid_pv[6] = Instantiate(PV, new Vector3(0f, deslocamento * 5, -deslocamento * 2), Quaternion.identity);
		grid_pv[7] = Instantiate(PV, new Vector3(0f, deslocamento * 5, 0), Quaternion.identity);
		grid_pv[8] = Instantiate(PV, new Vector3(0f, deslocamento * 5, deslocamento * 2), Quaternion.identity);

		for(int i = 0; i < grid_pv.Length; i++) {
			grid_pv[i].transform.localScale = planosEscala;
			// Vertical planes get the same scale plus the (90, 90, 0) rotation used in level 1.
			grid_pv[i].transform.localRotation = pv_rotacao;
		}

		gerenciador.grid_ph = grid_ph;
		gerenciador.grid_pv = grid_pv;
	}


	/// <summary>
	/// Waits two seconds of game time, then unpauses through Gerenciador.
	/// </summary>
	IEnumerator IniciarFase() {
		yield return new WaitForSeconds(2f);
		gerenciador.SetPause(false);
	}

}
