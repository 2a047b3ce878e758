using UnityEngine;

/// <summary>
/// Sends the back key (Escape, Android's back button) to the menu that was opened last, once.
/// </summary>
public class KeyEventHandler : MonoBehaviour
{
    public static KeyEventHandler instance;
    private ICloseEventHandler closeEventHandler;

    void Awake()
    {
        instance = this;
    }

    public void SetCloseEventHandler(ICloseEventHandler handler)
    {
        closeEventHandler = handler;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && closeEventHandler != null)
        {
            ICloseEventHandler handler = closeEventHandler;
            closeEventHandler = null;
            handler.CloseEvent();
        }
    }
}
