/*
 * Gives the Frogo model the colour saved for the player. It loads Materials/Frogo/Frog_ plus
 * frogoCor from Resources and puts it in the first material slot of the first child's skinned
 * mesh.
 */
using UnityEngine;

public class MudarFrogoMaterial : MonoBehaviour
{
    private Jogador jogador;
    private GameObject Frogo;


    void Start()
    {
        Frogo = GameObject.Find("Frogo");
        GameObject frogoCubo = Frogo.transform.GetChild(0).gameObject;
        jogador = GameObject.Find("Jogador").GetComponent<Jogador>();
        jogador.CarregarJogador();

        Material[] materials = frogoCubo.GetComponent<SkinnedMeshRenderer>().materials;
        Material frogoCor = Resources.Load<Material>("Materials/Frogo/Frog_" + jogador.frogoCor);
        materials[0] = frogoCor;
        // The materials property returns an array copy, so the edited array must be assigned back.
        frogoCubo.GetComponent<SkinnedMeshRenderer>().materials = materials;
    }
}
