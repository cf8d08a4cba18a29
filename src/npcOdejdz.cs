/*
 * Makes an NPC walk off sideways once the dialogue's current code is "odejdz", then destroys it
 * czasTrwania seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class npcOdejdz : MonoBehaviour
{
    public Rozmowa Dialogue;
    public float predkosc;
    public float czasTrwania;
    private bool odchodzi;

    void Update()
    {
        if (Dialogue.obecnyKod == "odejdz")
        {
            // The flag starts the destroy timer only once, while the movement below still runs
            // every frame.
            if (!odchodzi)
            {
                odchodzi = true;
                StartCoroutine(doUsun());
            }
            // Positive predkosc moves right; if the code changes, movement stops but the timer
            // still destroys the object.
            transform.position += new Vector3(predkosc * Time.deltaTime, 0, 0);
        }
    }

    IEnumerator doUsun()
    {
        yield return new WaitForSeconds(czasTrwania);
        Destroy(gameObject);
    }
}
