/// <summary>
/// A menu that the back key closes.
/// </summary>
public interface ICloseEventHandler
{
    void CloseEvent();
}
