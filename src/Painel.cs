/*
 * Holds inspector-assigned references to a progress slider, coordinate text, time bar, two
 * canvases and a camera. Update calls the layout method while scriptIniciado is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class Painel : MonoBehaviour {

    public Slider barraDeProgresso;
    public Text coordenadas;
    public BarraDeTempo barraDeTempo;
    public Canvas canvasCoordenadas;
    public Canvas canvasJoias;
    public Camera cameraPrincipal;
    private bool scriptIniciado = false;
    
    void Start () {
     
    }
    
    // Update is called once per frame
    void Update () {
        if (!scriptIniciado )
        {
            AjustarLayout();
        }
    }

    private void AjustarLayout()
    {
    }
}
