/*
 * At start, shows or hides this object depending on whether the loaded save marks entry id as
 * found.
 */
using UnityEngine;

public class OdkrywaczZnajdziek : MonoBehaviour
{
    public int id;

    void Start()
    {
        // id must be a valid index into the loaded znajdzki collection.
        if (Zapisywacz.Wczytaj().znajdzki[id] == true)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
