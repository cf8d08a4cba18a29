/*
 * Escape closes both menus if either one is open, and otherwise opens escMenu. SecondaryMenu is
 * only ever closed here.
 */
using UnityEngine;

public class Esc : MonoBehaviour {
    public GameObject escMenu, SecondaryMenu;
    // Update is called once per frame
    void Update() {
        if(Input.GetKeyDown(KeyCode.Escape)) {
            if(escMenu.activeSelf || SecondaryMenu.activeSelf) {
                SecondaryMenu.SetActive(false);
                escMenu.SetActive(false);
            } else {
                escMenu.SetActive(true);
            }
        }
    }
}
