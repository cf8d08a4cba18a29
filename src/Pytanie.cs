/*
 * Quiz question asset read by QuizSkrypt: text, four options, the correct option number 1–4, the
 * next question, an end flag and Kod.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "nowePytanie", menuName = "Pytanie")]
public class Pytanie : ScriptableObject {
    public string tekst;
    public string Option1, Option2, Option3, Option4;
    public int dobraOdpowiedz;
    public Pytanie NextQuestion;
    public bool czyToDymekKoncowy;
    public string Kod;
}
