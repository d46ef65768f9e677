using UnityEngine;

/// <summary>
/// A gem: the still sample beside a counter, or one dropped by a caught fly.
/// </summary>
public class Joia : MonoBehaviour
{
    private Vector3 escalaFinal;
    private float percentualZoom = 1f;

    void Update()
    {
        // Grows from nothing to the scale it had when the zoom began, over one second.
        if (percentualZoom < 1f)
        {
            percentualZoom = Mathf.Min(percentualZoom + Time.deltaTime, 1f);
            transform.localScale = escalaFinal * percentualZoom;
        }
    }

    public void Comeca_Zoom()
    {
        escalaFinal = transform.localScale;
        percentualZoom = 0f;
        transform.localScale = Vector3.zero;
    }

    public void Eh_Amostra()
    {
        GetComponent<Rigidbody>().isKinematic = true;
    }

    public void Nao_Eh_Amostra()
    {
        GetComponent<Rigidbody>().isKinematic = false;
    }
}
