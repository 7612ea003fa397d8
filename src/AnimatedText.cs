/*
 * Reveals a Text component's starting string one character at a time, beginning when the object
 * starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnimatedText : MonoBehaviour
{
    public float letterPaused = 0.03f;
    public string message;
    public Text textComp;

    // Use this for initialization
    void Start()
    {
        textComp = GetComponent<Text>();
        message = textComp.text;
        textComp.text = "";

        StartCoroutine(TypeText());
    }

    IEnumerator TypeText()
    {
        foreach (char letter in message.ToCharArray())
        {
            textComp.text += letter;
            // Each character waits one frame plus letterPaused seconds, so a zero pause still
            // shows one new character per frame.
            yield return 0;
            yield return new WaitForSeconds(letterPaused);
        }
    }
}
