/*
 * Save data model and its JSON file in persistentDataPath.
 */
using System.IO;
using UnityEngine;

[System.Serializable]
public class Zapis {
    public bool czyMaBron, czyKoniecGry;
    public bool[] znajdzki = new bool[6];
    public int obecnyLvl = 1;
    public int[] ekwipunek = new int[3];
}

/// <summary>
/// Wczytaj returns defaults (level 1, three inventory slots, six collectible flags) when the file
/// is missing, its JSON is invalid or it parses to null. Zapisz rewrites the whole file.
/// </summary>
public class Zapisywacz {
    public static void Zapisz(Zapis z) {
        File.WriteAllText(Application.persistentDataPath + "/z.nrhz", JsonUtility.ToJson(z));
    }
    public static Zapis Wczytaj() {
        string path = Application.persistentDataPath + "/z.nrhz";
        if(File.Exists(path)) {
            try {
                Zapis z = JsonUtility.FromJson<Zapis>(File.ReadAllText(path));
                return z ?? new Zapis();
            } catch(System.ArgumentException) {
                return new Zapis();
            }
        } else {
            return new Zapis();
        }
    }
}
