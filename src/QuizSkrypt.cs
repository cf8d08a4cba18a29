/*
 * Runs a linear quiz from StartQuestion through the NextQuestion links. The four OptionBubble
 * objects act as signals: when one is active, the script scores a point if its number matches
 * dobraOdpowiedz, records Kod, shows the next question and deactivates the bubble. On the end
 * question, Enter saves the score as the best in PlayerPrefs "quizPkt" if it is higher and loads
 * the menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class QuizSkrypt : MonoBehaviour {
    [HideInInspector]
    bool wo1, wo2;
    public GameObject dymekZO;
    public Text tekst;
    public Button OptionButton1, OptionButton2, OptionButton3, OptionButton4;
    private Pytanie oD;
    public Pytanie StartQuestion;
    public GameObject OptionBubble1, OptionBubble2, OptionBubble3, OptionBubble4;
    public string obecnyKod;
    private int punkty;
    void Start() {
        rozmowa();
    }

    // Update is called once per frame
    void Update() {
        // The bubbles are checked in order 1–4. If two are active in one frame, the later one
        // answers the question that the earlier one just moved to.
        if(OptionBubble1.active && !oD.czyToDymekKoncowy) {
            // For example, with dobraOdpowiedz 3, only OptionBubble3 adds a point.
            if(oD.dobraOdpowiedz == 1) { punkty++; }
            obecnyKod = oD.Kod;
            generujDymek(oD.NextQuestion);
            OptionBubble1.SetActive(false);
        }
        if(OptionBubble2.active && !oD.czyToDymekKoncowy) {
            if(oD.dobraOdpowiedz == 2) { punkty++; }
            obecnyKod = oD.Kod;
            generujDymek(oD.NextQuestion);
            OptionBubble2.SetActive(false);
        }
        if(OptionBubble3.active && !oD.czyToDymekKoncowy) {
            if(oD.dobraOdpowiedz == 3) { punkty++; }
            obecnyKod = oD.Kod;
            generujDymek(oD.NextQuestion);
            OptionBubble3.SetActive(false);
        }
        if(OptionBubble4.active && !oD.czyToDymekKoncowy) {
            if(oD.dobraOdpowiedz == 4) { punkty++; }
            obecnyKod = oD.Kod;
            generujDymek(oD.NextQuestion);
            OptionBubble4.SetActive(false);
        }

        // Once the end question is shown, the option checks above are skipped.
        if(oD.czyToDymekKoncowy) {
            if(Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return)) {
                // Only a higher score replaces the saved best: a saved 4 with punkty 5 stores 5,
                // while punkty 3 leaves 4.
                if(PlayerPrefs.GetInt("quizPkt", 0) < punkty) {
                    PlayerPrefs.SetInt("quizPkt", punkty);
                }
                // LoadScene takes effect after this frame, so the lines below still run.
                SceneManager.LoadScene("mockupMenu");
                obecnyKod = oD.Kod;
                dymekZO.SetActive(false);
                Debug.Log("graczUwolniony");
            }
        }
    }
    private void rozmowa() {
        Debug.Log("graczZatrzymany");
        generujDymek(StartQuestion);
    }
    /// <summary>
    /// Hides the panel, makes p the current question and fills the labels. For an end question,
    /// p.tekst is ignored and a fixed message shows punkty out of 6, with all four option labels
    /// blanked.
    /// </summary>
    void generujDymek(Pytanie p) {
        dymekZO.SetActive(false);

        oD = p;
        if(p.czyToDymekKoncowy) {
            tekst.text = "Ukończyłeś/aś quiz zdobyłeś/aś " + punkty.ToString() + "/6pkt. Aby wrócić do menu wciśnij enter";
            OptionButton1.GetComponentInChildren<Text>().text = "";
            OptionButton2.GetComponentInChildren<Text>().text = "";
            OptionButton3.GetComponentInChildren<Text>().text = "";
            OptionButton4.GetComponentInChildren<Text>().text = "";
            dymekZO.SetActive(true);
            Debug.Log("Waluigi");
        } else {
            tekst.text = p.tekst;
            OptionButton1.GetComponentInChildren<Text>().text = p.Option1;
            OptionButton2.GetComponentInChildren<Text>().text = p.Option2;
            OptionButton3.GetComponentInChildren<Text>().text = p.Option3;
            OptionButton4.GetComponentInChildren<Text>().text = p.Option4;
            dymekZO.SetActive(true);
        }
    }
}
