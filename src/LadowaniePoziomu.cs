/*
 * Menu actions. WczytajPoziom opens the scene for the saved progress: "TE" once czyKoniecGry is
 * set, "Intro" at level 1, and otherwise "Lvl" plus the number (3 gives Lvl3). Wyjdz quits the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LadowaniePoziomu : MonoBehaviour
{
    public void WczytajPoziom() {
        Zapis z = Zapisywacz.Wczytaj();
        if(z.czyKoniecGry == true) {
            SceneManager.LoadScene("TE");
        } else if(z.obecnyLvl == 1) {
            SceneManager.LoadScene("Intro");
        } else {
            SceneManager.LoadScene("Lvl" + z.obecnyLvl);
        }
    }
    public void Wyjdz() {
        Application.Quit();
    }
}
