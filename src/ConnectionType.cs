/// <summary>
/// Two values, a connection or a node modification; Connection, as zero, is the default.
/// </summary>
public enum ConnectionType
{
    Connection,
    ModifyNode
}
