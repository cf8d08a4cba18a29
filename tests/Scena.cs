using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine is one per process, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Does Unity's part for a test: an empty scene with a fresh save folder, frames and keys.
/// </summary>
static class Scena {
    public static void Pusta() {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        SceneManager.LoadScene("Lvl1");
        Klatki(1);
    }

    public static Poziom Poziom() {
        Pusta();
        return new Poziom();
    }

    public static void Klatki(int n, params KeyCode[] klawisze) {
        Input.Hold(klawisze);
        for(int i1 = 0; i1 < n; i1++) {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Presses the key for one frame and lets it go for the next.
    /// </summary>
    public static void Wcisnij(KeyCode klawisz) {
        Klatki(1, klawisz);
        Klatki(1);
    }

    public static void Postaw(Poziom p, float x) {
        p.gracz.transform.position = new Vector3(x, 0, 0);
        Klatki(2);
    }
}
