/*
 * Shows the saved best quiz score out of six, defaulting to 0 when none is saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class BestScoreLabel : MonoBehaviour
{
    void Start()
    {
        gameObject.GetComponent<Text>().text = "najlepszy wynik - " + PlayerPrefs.GetInt("quizPkt", 0).ToString() + "/6pkt";
    }

    void Update()
    {

    }
}
