/// <summary>
/// The goalkeeper's transitions (NPCKeeperControl).
/// </summary>
public enum TransitionKeeper
{
	NullTransition,
	IrAEsperar,
	IrADefenderPorteria
}
