/*
 * Moves to the LevelName scene after raising the in-memory level by one and saving through
 * Gracz.KoniecPoziomu. Start chooses one trigger in priority order: a timer of poJakiejChwili
 * seconds, this object's Interakcja, or else a Rozmowa on this object reaching obecnyKod "load".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ZaladujLvl : MonoBehaviour {
    public Gracz gracz;
    public string LevelName;
    private Rozmowa roz;

    public bool uruchomPoChwili;
    public bool przyInterakcji;
    public float poJakiejChwili;
    private float timer;
    private Interakcja i;

    private void Start() {
        // Only the chosen mode's reference is fetched; the others stay null, which disables their
        // checks in Update.
        if(uruchomPoChwili) {
            timer = poJakiejChwili;
        } else if(przyInterakcji) {
            i = gameObject.GetComponent<Interakcja>();
        } else {
            roz = gameObject.GetComponent<Rozmowa>();
        }
    }

    // Update is called once per frame
    void Update() {
        if(roz != null && roz.obecnyKod == "load") {
            gracz.SaveData.obecnyLvl += 1;
            gracz.KoniecPoziomu();
            SceneManager.LoadScene(LevelName);
            
        }
        if(uruchomPoChwili && timer <= 0) {
            gracz.SaveData.obecnyLvl += 1;
            gracz.KoniecPoziomu();
            SceneManager.LoadScene(LevelName);
        }

        if(i != null && i.Activated) {
            gracz.SaveData.obecnyLvl += 1;
            gracz.KoniecPoziomu();
            SceneManager.LoadScene(LevelName);
        }
        // Counts down in every mode, but the countdown only matters when uruchomPoChwili is set.
        timer -= Time.deltaTime;
    }
}
