/*
 * Plays a half-second burst on spawn: the object doubles in size, rises three units and fades the
 * listed meshes, then destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TreasureEffect : MonoBehaviour
{
    public GameObject[] meshesh;
    // Start is called before the first frame update
    IEnumerator Start()
    {
        LeanTween.scale(gameObject, transform.localScale *2, 0.5f);
        LeanTween.moveLocalY(gameObject, transform.localPosition.y+3, 0.5f);
        foreach(GameObject go in meshesh)
        {
            // The fades end at 0.3 seconds, before the 0.5-second scale finishes.
            LeanTween.alpha(go, 0, 0.3f);
        }
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }
}
