/// <summary>
/// Holds one daily reward's id, reward type text and amount, each copied straight from the
/// constructor's arguments with no checks.
/// </summary>
public class DailyReward
{
			[UnityEngine.HideInInspector]
			public int idDaily;
			[UnityEngine.HideInInspector]
			public string tipoReward;
			[UnityEngine.HideInInspector]
			public int cantidadReward;
			
			public DailyReward (int auxIdDaily, string auxTipoReward, int auxCantidadReward)
			{
				idDaily = auxIdDaily;
				tipoReward = auxTipoReward;
				cantidadReward = auxCantidadReward;
				
			}

}
