/*
 * Collectible page. At Start it destroys itself if its id is already flagged in the save file. On
 * activation it writes the flag straight to disk, shows CollectedPanel, every doPokazania object,
 * page strony[id / 2] (hiding the other pages) and Player.znajdzki[id], then destroys itself.
 * Gracz.KoniecPoziomu re-reads the file before saving, so the flag survives.
 */
using UnityEngine;

public class Znajdzka : MonoBehaviour {
    private Interakcja i;
    public int id;
    public GameObject CollectedPanel;
    private GameObject[] doPokazania;
    private GameObject[] strony;
    public Gracz Player;
    public GameObject RevealedPanel;

    void Start() {
        i = gameObject.GetComponent<Interakcja>();
        if(Zapisywacz.Wczytaj().znajdzki[id]) {
            Destroy(gameObject);
        }
        // Both arrays are taken from the Gracz found by name, so every collectible shares the same
        // panels.
        Player = GameObject.Find("Gracz").GetComponent<Gracz>();
        doPokazania = Player.doPokazania;
        strony = Player.strony;
    }

    // Update is called once per frame
    void Update() {
        if(i.Activated) {
            i.Activated = false;
            Zapis z = Zapisywacz.Wczytaj();
            z.znajdzki[id] = true;
            Zapisywacz.Zapisz(z);
            CollectedPanel.SetActive(true);
            pokazStrone();
            Destroy(gameObject);
        }
    }

    void pokazStrone() {
        for(int i1 = 0; i1 < doPokazania.Length; i1++) {
            doPokazania[i1].SetActive(true);
            Debug.Log("powinno");
        }
        for(int i2 = 0; i2 < strony.Length; i2++) {
            // Two ids share each page; for example, ids 2 and 3 both show strony[1].
            if(i2 == (id / 2)) {
                strony[i2].SetActive(true);
            } else {
                strony[i2].SetActive(false);
            }
        }
        Player.znajdzki[id].SetActive(true);
    }
}
