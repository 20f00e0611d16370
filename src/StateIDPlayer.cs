/// <summary>
/// The field players' states (NPCPlayerControl).
/// </summary>
public enum StateIDPlayer
{
	NullStateID,
	Esperando,
	EsperandoIndividualmente,
	YendoARegion,
	MoviendoseEnRegion,
	Defendiendo,
	CorriendoAPorteria
}
