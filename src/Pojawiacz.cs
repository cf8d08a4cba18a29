/*
 * Turns on a target object when anything tagged Player enters this 2D trigger.
 */
using UnityEngine;

public class Pojawiacz : MonoBehaviour
{
    public GameObject doOdkrycia;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            doOdkrycia.SetActive(true);
        }
    }
}
