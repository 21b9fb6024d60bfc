// Stand-in for Ultimate Mobile's game services, a sign-in service: Connect() connects at once, with no account behind it.
public enum UM_ConnectionState { UNDEFINED, CONNECTED, DISCONNECTED }

public class UM_GameServiceManager
{
	public static UM_GameServiceManager instance = new UM_GameServiceManager();
	public static UM_GameServiceManager Instance => instance;
	public static event Action OnPlayerConnected;
	public static event Action OnPlayerDisconnected;
	public UM_ConnectionState ConnectionSate;

	public void Connect()
	{
		ConnectionSate = UM_ConnectionState.CONNECTED;
		Console.WriteLine("game service connected");
		OnPlayerConnected?.Invoke();
	}
}
