using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObstacleDestroy : MonoBehaviour
{

    private void OnEnable()
    {
        // Detached from the parent so the effect survives the parent being moved or destroyed.
        transform.parent = null;
        foreach (Material mat in GetComponent<MeshRenderer>().materials)
        {
            // Every material gets the shared shader before fading.
            mat.shader = GameManager._gameManager.TochangeShader;
        }
    }
    // Start is called before the first frame update
    IEnumerator Start()
    {
        // Collider off so the dying obstacle is not hit again during its 0.5 s effect.
        GetComponent<Collider>().enabled = false;
        LeanTween.scale(gameObject, transform.localScale * 2, 0.5f);
        LeanTween.alpha(gameObject, 0, 0.3f);
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }

    private void OnDestroy()
    {
        // The material copies made in OnEnable go with the obstacle.
        foreach (Material mat in GetComponent<MeshRenderer>().materials)
        {
            Destroy(mat);
        }
    }
}
