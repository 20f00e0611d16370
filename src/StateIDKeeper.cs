/// <summary>
/// The goalkeeper's states (NPCKeeperControl).
/// </summary>
public enum StateIDKeeper
{
	NullStateID,
	Esperando,
	DefendiendoPorteria
}
