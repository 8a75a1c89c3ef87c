/// <summary>
/// Four ways pooled items can be notified, with None as the zero default.
/// </summary>
public enum PoolItemNotificationType
{
    None,
    Interface,
    SendMessage,
    BroadcastMessage
}
