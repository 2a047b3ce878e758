/*
 * Shows an error message in a window that starts hidden; Awake registers the instance others reach
 * through the static field.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogWindowsController : MonoBehaviour
{
    public static DialogWindowsController instance;
    public GameObject errorWindow;
    public Text errorText;

    void Awake()
    {
        instance = this;
    }

    public void CreateDefaultErrorWindow(string message)
    {
        errorText.text = message;
        errorWindow.SetActive(true);
    }
}
