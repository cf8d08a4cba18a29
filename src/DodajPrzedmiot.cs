/*
 * On activation, adds ilosc to the player's in-memory ekwipunek slot id and destroys this pickup.
 * The change reaches disk only when Gracz.KoniecPoziomu saves.
 */
using UnityEngine;

public class DodajPrzedmiot : MonoBehaviour {
    private Interakcja i;
    public int id, ilosc;
    void Start() {
        i = gameObject.GetComponent<Interakcja>();
    }

    // Update is called once per frame
    void Update() {
        if(i.Activated) {
            i.Activated = false;
            GameObject.Find("Gracz").GetComponent<Gracz>().SaveData.ekwipunek[id] += ilosc;
            Destroy(gameObject);
        }
    }
}
