/*
 * At start, alternates two materials over a parent's children and can give each child a growing
 * rotation and a random width and depth.
 */
using UnityEngine;

public class ApplyMaterial : MonoBehaviour
{
    public Material[] Mats;

    public bool Isrot;
    public Vector3 r;
    bool secondMaterial;
    public bool applymesh,scale;
    void Start()
    {
        // Child 0 is skipped, so child 1 gets Mats[1], child 2 gets Mats[0], and so on.
        for (int i = 1; i < transform.childCount; i++)
        {
            secondMaterial = !secondMaterial;
            transform.GetChild(i).GetComponent<MeshRenderer>().material = Mats[secondMaterial ? 1 : 0];
            // r doubles before it is applied: with r = (0,10,0), child 1 gets 20 degrees and child
            // 2 gets 40.
            r = r + r;
            if (Isrot)
            {
                transform.GetChild(i).localEulerAngles = r;
            }

            float x = UnityEngine.Random.Range(0.5f, 1.3f); 
            float z = UnityEngine.Random.Range(0.5f, 1.3f);
            if(scale)
            {
                Vector3 p = transform.GetChild(i).localScale;
                transform.GetChild(i).localScale = new Vector3(p.x * x, p.y, p.z * z);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
