/*
 * Menu and testing helpers for the save. TestWczytaj logs the collectible flags; Resetuj clears
 * the best quiz score and writes a default save; ZadajDMG damages the player; Koniec marks the
 * game finished and sets collectible 5.
 */
using UnityEngine;

public class ZapisywanieWczytywanie : MonoBehaviour {
    public bool[] odblokowane;
    public Gracz gracz;

    void Start() {
        
    }
    public void TestWczytaj() {
        Zapis z = Zapisywacz.Wczytaj();
        Debug.Log("Zdobyte:");
        for(int i1 = 0; i1 < z.znajdzki.Length; i1++) {
            Debug.Log(z.znajdzki[i1]);
        }
    }
    public void Resetuj() {
        PlayerPrefs.SetInt("quizPkt", 0);
        Zapisywacz.Zapisz(new Zapis());
    }
    public void ZadajDMG(float ilosc) {
        gracz.Health -= ilosc;
    }
    public void Koniec() {
        Zapis z = Zapisywacz.Wczytaj();
        z.czyKoniecGry = true;
        z.znajdzki[5] = true;
        Zapisywacz.Zapisz(z);
    }
}
