/// <summary>
/// A menu whose button shows a notification count.
/// </summary>
public interface INotificationValuable
{
    int GetNotificationValue();
}
