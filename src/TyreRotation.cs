/*
 * Spins each listed tyre about its own forward axis at angleSpeed degrees per second, scaled by
 * Time.deltaTime so the speed does not depend on frame rate.
 */
using UnityEngine;

public class TyreRotation : MonoBehaviour
{

    public float angleSpeed;

    public Transform[] tyreRotation;


    void Update()
    {
        for (int i = 0; i < tyreRotation.Length; i++)
        {
            tyreRotation[i].RotateAround(tyreRotation[i].position, tyreRotation[i].forward, angleSpeed * Time.deltaTime);
        }
    }
}
