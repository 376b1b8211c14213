/*
 * Floats a message upward at five units per second while its alpha drops by half each second, then
 * destroys it once alpha falls below 0.1, about 1.8 seconds from full opacity.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TwitchFloaterMessage : MonoBehaviour
{
    private TextMeshProUGUI text;
    private bool initialized = false;
    
    public void SetupMessage(string message)
    {
        text = GetComponent<TextMeshProUGUI>();
        text.text = message;
        initialized = true;
    }

    void Update()
    {
        if (initialized)
        {
            transform.position = transform.position.Offset(0f, 5f * Time.deltaTime, 0f);
            text.SetOpacity(text.color.a -  Time.deltaTime / 2f);
            if (text.color.a < 0.1f)
            {
                Destroy(gameObject);
            }
        }
    }
}
