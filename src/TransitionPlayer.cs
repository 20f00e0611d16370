/// <summary>
/// The field players' transitions (NPCPlayerControl).
/// </summary>
public enum TransitionPlayer
{
	NullTransition,
	IrAEsperar,
	IrAEsperarIndividualmente,
	IrARegion,
	IrAMoverseEnRegion,
	IrADefender,
	IrACorrerAPorteria
}
