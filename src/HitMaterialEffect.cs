/*
 * Blinks the mesh colour to effectColor and back to white winkleTime times after a hit from a
 * layer 19 object moving faster than playVelocity.
 */
using UnityEngine;


public class HitMaterialEffect : MonoBehaviour {

    public Color effectColor = Color.white;
    public int winkleTime = 3;
    public float playVelocity = 0;
    public float speed = 0;

    /// <summary>
    /// Counts half-steps: a whole value fades towards effectColor, a .5 value back to white, and
    /// each colour reached takes off 0.5, so winkleTime 3 runs 3, 2.5, 2 down to 0, three blinks.
    /// </summary>
    float currentWingleTime = 0;

    Material material;

    void Awake()
    {        
        // Reading .material gives this renderer its own material copy, so only this object blinks.
        material = GetComponent<MeshRenderer>().material;
    }

    void Update()
    {
        if(currentWingleTime <= 0)
        {
            return;
        }

        Color oldDiffuse = material.GetColor("_Color");

        if (oldDiffuse != effectColor && currentWingleTime == (int)currentWingleTime)
        {
            material.SetColor("_Color", Color.Lerp(oldDiffuse, effectColor, Time.deltaTime * speed));
        }

        oldDiffuse = material.GetColor("_Color");
        // Unity's Color equality is approximate, which lets a Lerp that only nears its target
        // count as reached.
        if (oldDiffuse == effectColor)
        {
            currentWingleTime-= 0.5f;
        }


        if (oldDiffuse != Color.white && ((int)currentWingleTime == currentWingleTime - 0.5f))
        {
            material.SetColor("_Color", Color.Lerp(oldDiffuse, Color.white, Time.deltaTime * speed));
        }

        oldDiffuse = material.GetColor("_Color");
        if (oldDiffuse == Color.white)
        {
            currentWingleTime -= 0.5f;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == 19)
        {           
            if (collision.gameObject.GetComponent<Rigidbody>().velocity.magnitude > playVelocity)
            {
                currentWingleTime = winkleTime;
            }
        }
            
    }
}
