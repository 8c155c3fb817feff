/*
 * Types the message picked by number into messageText one letter per letterPause seconds of game
 * time; StartTyping shows the object and restarts from an empty text.
 */
using UnityEngine;
using UnityEngine.UI;

public class brefingText : MonoBehaviour
{
    public Text messageText;
    public int[] messageNumbers;
    public string[] messages;
    public float letterPause = 0.05f;
    string message = "";
    float letterTime;

    public void StartTyping(int messageNumber)
    {
        gameObject.SetActive(true);
        message = messages[System.Array.IndexOf(messageNumbers, messageNumber)];
        messageText.text = "";
        letterTime = 0;
    }

    void Update()
    {
        letterTime += Time.deltaTime;
        // Several letters can land in one frame, and leftover time carries over to the next
        // letter.
        while (messageText.text.Length < message.Length && letterTime >= letterPause)
        {
            letterTime -= letterPause;
            messageText.text += message[messageText.text.Length];
        }
    }
}
