/*
 * Fades a tilemap out while the player is inside this trigger and back in after leaving. It
 * changes by 5 alpha per second, so a full fade takes about 0.2 s.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class OdkrywaczP : MonoBehaviour
{
    float alfa = 1;
    bool cu = true;

    public Tilemap Tilemap;
    public Gracz Player;


    // Update is called once per frame
    void Update()
    {
        // If the player is hidden while outside the trigger, alpha holds instead of rising.
        if(cu && !Player.czySchowany) {
            alfa += Time.deltaTime * 5 ;
        } else if(!cu) {
            alfa -= Time.deltaTime * 5;
        }

        alfa = Mathf.Clamp(alfa, 0, 1);

        Tilemap.color = new Color(1, 1, 1, alfa);
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if(collision.gameObject.tag == "Player") {
            cu = false;
        }
    }
    private void OnTriggerExit2D(Collider2D collision) {
        if(collision.gameObject.tag == "Player") {
            cu = true;
        }
    }
}
