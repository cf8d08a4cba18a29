/*
 * Flag component: Gracz sets Activated when E is pressed, and the script beside it on the same
 * object reacts and clears it.
 */
using UnityEngine;

public class Interakcja : MonoBehaviour {
    public bool czyGracz;
    public bool Activated;
}
