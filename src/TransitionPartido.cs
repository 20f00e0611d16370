/// <summary>
/// The transitions of the match (NPCPartido): one to go to each state.
/// </summary>
public enum TransitionPartido
{
	NullTransition,
	IrAE0Reposicionar,
	IrAE1Corriendo,
	IrAE2Acciones,
	IrAE3Pase,
	IrAE4Chut,
	IrAE5Interceptar,
	IrAE6PaseExitoso,
	IrAE7IntencionInterceptarChut,
	IrAE8BalonLlegaAlPortero,
	IrAE9PorteroAtaja,
	IrAE10PorteroDespeja,
	IrAE11PorteroConBalon,
	IrAE12JugadorRecibeEntrada,
	IrAE13OponenteRecibeEntrada,
	IrAE14CalcularEntrada,
	IrAE15ResolverEntrada,
	IrAE16GolMarcado
}
