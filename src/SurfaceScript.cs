/*
 * Makes the surface object wander slowly in x and z. Each axis creeps back and forth between
 * bounds that are chosen at random at every turn.
 */
using UnityEngine;

public class SurfaceScript : MonoBehaviour
{
    float Xmaximum = 1f;
    float Xminimum = -1f;
    bool Xpositive = true;
    float Zmaximum = 1f;
    float Zminimum = -1f;
    bool Zpositive = true;
    float Xoffset;
    float Zoffset;

    void Awake()
    {

    }


    void FixedUpdate()
    {
        if (Xpositive)
        {
            // Each physics step moves the axis by 0.002 to 0.02, so crossing from 0 to the
            // starting bound of 1 takes roughly 50 to 500 steps.
            if (Xoffset < Xmaximum) Xoffset += Random.Range(0.002f, 0.02f); 
            else
            {
                Xpositive = false;
                // On reaching the upper bound, the axis reverses and picks a new lower bound
                // between -1 and -0.3, so each swing has a random length.
                Xminimum = Random.Range(-1.0f, -0.3f);
            }
        }
        else
        {
            if (Xoffset > Xminimum) Xoffset -= Random.Range(0.002f, 0.02f);
            else
            {
                Xpositive = true;
                Xmaximum = Random.Range(0.3f, 1.0f);
            }
        }

        if (Zpositive)
        {
            if (Zoffset < Zmaximum) Zoffset += Random.Range(0.002f, 0.02f);
            else
            {
                Zpositive = false;
                Zminimum = Random.Range(-1.0f, -0.3f);
            }
        }
        else
        {
            if (Zoffset > Zminimum) Zoffset -= Random.Range(0.002f, 0.02f);
            else
            {
                Zpositive = true;
                Zmaximum = Random.Range(0.3f, 1.0f);
            }
        }

        // Only x and z drift, and the height stays fixed at 64.
        transform.position = new Vector3(Xoffset, 64f, Zoffset);
    }


}
