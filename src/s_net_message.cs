/// <summary>
/// A network message; the game sends none.
/// </summary>
public class s_net_message
{
}
