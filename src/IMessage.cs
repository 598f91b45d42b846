/// <summary>
/// A receiver of the message centre's broadcasts.
/// </summary>
public interface IMessage
{
    void message(s_message message);

    void net_message(s_net_message message);
}
