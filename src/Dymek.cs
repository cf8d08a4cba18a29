/*
 * Conversation node asset read by Rozmowa: text, two option labels with their next nodes, option
 * and end flags, and a Kod string.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "nowyDymek", menuName = "Rozmowa")]
public class Dymek : ScriptableObject {
    public string tekst;
    public string no1, no2;
    public Dymek NextBubbleFirst;
    public Dymek NextBubbleSecond;
    public bool czyDymekMaOpcje, czyToDymekKoncowy;
    public string Kod;
}
