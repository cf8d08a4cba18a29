/*
 * Branching dialogue started when this object's Interakcja is activated: it freezes the player and
 * shows Dymek nodes from StartBubble. A node with options shows OptionBubble and moves on when
 * ButtonObject1 or ButtonObject2 becomes active. Any other node shows TextBubble and moves to
 * NextBubbleFirst on Enter. An end node closes both bubbles, frees the player and clears oD.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rozmowa : MonoBehaviour {
    public Gracz Player;
    private Interakcja i;
    [HideInInspector]
    bool wo1, wo2;
    public GameObject OptionBubble, TextBubble;
    public Text tekst;
    public Button OptionButton1, OptionButton2;
    public Text tekstBO;
    private Dymek oD;
    public Dymek StartBubble;
    public GameObject ButtonObject1, ButtonObject2;
    public string obecnyKod;
    void Start() {
        i = gameObject.GetComponent<Interakcja>();
    }

    // Update is called once per frame
    void Update() {
        // Consumed here, so each E press starts the conversation once, always from StartBubble.
        if(i.Activated) { rozmowa(); i.Activated = false; }

        if(ButtonObject1.active) {
            // obecnyKod takes the code of the node being left. Other scripts such as PanMelvonix
            // and ZaladujLvl react to it.
            obecnyKod = oD.Kod;
            generujDymek(oD.NextBubbleFirst);
            ButtonObject1.SetActive(false);
        }
        if(ButtonObject2.active) {
            obecnyKod = oD.Kod;
            generujDymek(oD.NextBubbleSecond);
            ButtonObject2.SetActive(false);
        }

        if(Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return)) {
            // A null oD means no conversation is running, so Enter does nothing; option nodes also
            // ignore Enter and wait for a button.
            if(oD != null && !oD.czyDymekMaOpcje) {
                obecnyKod = oD.Kod;
                if(!oD.czyToDymekKoncowy) {
                    generujDymek(oD.NextBubbleFirst);
                } else {
                    // obecnyKod was set to the end node's Kod just above and is never reset, so
                    // scripts polling it still see it after the conversation closes.
                    OptionBubble.SetActive(false);
                    TextBubble.SetActive(false);
                    Player.czyMozeRuszac = true;
                    oD = null;
                    Debug.Log("graczUwolniony");
                }
            }
        }
    }
    private void rozmowa() {
        Player.czyMozeRuszac = false;
        Debug.Log("graczZatrzymany");
        generujDymek(StartBubble);
    }
    /// <summary>
    /// Both bubbles are hidden first, so only the one that matches the node's type is shown.
    /// </summary>
    void generujDymek(Dymek d) {
        OptionBubble.SetActive(false);
        TextBubble.SetActive(false);
        oD = d;
        if(d.czyDymekMaOpcje) {
            tekst.text = d.tekst;
            OptionButton1.GetComponentInChildren<Text>().text = d.no1;
            OptionButton2.GetComponentInChildren<Text>().text = d.no2;
            OptionBubble.SetActive(true);
        } else {
            tekstBO.text = d.tekst;
            TextBubble.SetActive(true);
        }
    }
}
