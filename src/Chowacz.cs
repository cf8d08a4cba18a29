/*
 * Toggles whether the player is hidden each time this object's Interakcja is activated. It swaps
 * the sprite between HideSprites[0] (visible) and HideSprites[1] (hidden), and Gracz reads
 * czySchowany to hide its graphic, stop its physics and block its movement.
 */
using UnityEngine;

public class Chowacz : MonoBehaviour {
    private Interakcja i;
    private Gracz g;

    public SpriteRenderer Renderer;
    public Sprite[] HideSprites;

    void Start() {
        i = gameObject.GetComponent<Interakcja>();
        g = GameObject.Find("Gracz").GetComponent<Gracz>();
        Renderer.sprite = HideSprites[0];
    }

    // Update is called once per frame
    void Update() {
        if(i.Activated) {
            if(g.czySchowany == true) {
                g.czySchowany = false;
                Renderer.sprite = HideSprites[0];
            } else {
                g.czySchowany = true;
                Renderer.sprite = HideSprites[1];
            }
            // Cleared here, so one press toggles exactly once.
            i.Activated = false;
        }
    }
}
