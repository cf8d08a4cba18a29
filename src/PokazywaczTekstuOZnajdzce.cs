/*
 * Hides its own object three seconds after it starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PokazywaczTekstuOZnajdzce : MonoBehaviour
{
    void Start()
    {
        // Started by name, so the coroutine method must keep the name Gin.
        StartCoroutine("Gin");
    }
    IEnumerator Gin()
    {
        yield return new WaitForSeconds(3f);
        gameObject.SetActive(false);
    }
}
