/// <summary>
/// The states of the match (NPCPartido), in the order MakeFSM builds them.
/// </summary>
public enum StateIDPartido
{
	NullStateID,
	E0Reposicionar,
	E1JugadorCorriendo,
	E2AccionesSinEntrada,
	E3BalonViajandoPase,
	E4BalonViajandoChutar,
	E5IntencionInterceptarPase,
	E6PaseExitoso,
	E7IntencionInterceptarChut,
	E8BalonLlegaAlPortero,
	E9PorteroAtaja,
	E10PorteroDespeja,
	E11PorteroConBalon,
	E12JugadorRecibeEntrada,
	E13OponenteRecibeEntrada,
	E14CalcularEntrada,
	E15ResolverEntrada,
	E16Gol
}
