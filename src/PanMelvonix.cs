using UnityEngine;

/// <summary>
/// Removes this object once the linked conversation leaves a node with code przepusc.
/// </summary>
public class PanMelvonix : MonoBehaviour {
    public Rozmowa Conversation;

    // Update is called once per frame
    void Update() {
        if(Conversation.obecnyKod == "przepusc") {
            Destroy(gameObject);
        }
    }
}
