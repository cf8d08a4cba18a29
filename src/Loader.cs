using UnityEngine;
using UnityEngine.SceneManagement;

public class Loader : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
    }

    /// <summary>
    /// Loads a scene by name. It is intended for UI button callbacks.
    /// </summary>
    public void Load(string nazwa) {
        SceneManager.LoadScene(nazwa);
        
    }
}
