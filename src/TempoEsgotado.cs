/*
 * Shows the time-up ending. Start finds the end-of-level camera, disables it and caches this
 * object's Animation. PlayTempoEsgotado then moves the camera to z -30, enables it and plays the
 * "Tempo Esgotado" clip. Start must run first, or both fields are null.
 */
using UnityEngine;

public class TempoEsgotado : MonoBehaviour
{

    private Camera cameraFinalDeFase;
    private Animation animacaoFase;

    // Start is called before the first frame update
    public void Start()
    {
        cameraFinalDeFase = GameObject.Find("Camera Final de Fase").GetComponent<Camera>();
        cameraFinalDeFase.enabled = false;

        animacaoFase = gameObject.GetComponent<Animation>();
    }

    public void PlayTempoEsgotado()
    {
        Debug.Log("Tempo Esgotado");
        cameraFinalDeFase.transform.position = new Vector3(0f, 0f, -30f);
        cameraFinalDeFase.enabled = true;
        animacaoFase.Play("Tempo Esgotado");
    }

}
