/*
 * Each test starts the game with a new Run and then calls Manager and CargarBBDD directly, with no
 * clicks. The tests cover three things: saved data surviving into a second Run on the same data
 * folder, market purchases and sales against free slots, coins and power, and won matches
 * unlocking later ones.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
	/// <summary>The saved state the jobs rest on: Manager over CargarBBDD and PlayerPrefs.</summary>
	public class DataTests
	{
		[Fact]
		public void Database_IsCreatedFromTheScriptAndReopenedWithWhatWasSaved()
		{
			new Run();
			string data = Stubs.Settings.DataDir;
			Assert.True(File.Exists(Path.Combine(data, "BBDD.db")));
			Jugador j = Manager.Instance.RecuperarJugador(5, true);
			Manager.Instance.ActualizarJugadorAlSubirNivel(j.idjugador, 3, 40, j.valornivelactual + 1);
			Manager.Instance.ActualizarPlayerPrefMonedas(77);

			// The second Run gets the first run's data folder. The level, experience, energy and
			// coins can only match if they were written to disk and read back at start.
			new Run(data: data);
			Jugador leido = Manager.Instance.RecuperarJugador(5, true);
			Assert.Equal(j.valornivelactual + 1, leido.valornivelactual);
			Assert.Equal(3, leido.valorexperienciaactual);
			Assert.Equal(40, leido.valorenergiaactual);
			Assert.Equal(77, Manager.Instance.objetoplayer.monedas);
		}

		[Fact]
		public void Market_FillsFreeSlotsRefusesWhenFullOrUnpaidAndCreditsASale()
		{
			new Run();
			Manager m = Manager.Instance;
			m.ActualizarPlayerPrefMonedas(10);
			// A refused purchase returns 0 and the coins stay at 10.
			Assert.Equal(0, m.ActualizarCompraFichaje(1001));
			Assert.Equal(10, m.objetoplayer.monedas);

			m.ActualizarPlayerPrefMonedas(100);
			Assert.Equal(14, m.ActualizarCompraFichaje(1001));
			m.ActualizarJugadorComprado(1001);
			Assert.Equal(15, m.ActualizarCompraFichaje(1002));
			m.ActualizarJugadorComprado(1002);
			int poder = m.objetoplayer.poder;
			// Slots 14 and 15 went to the two earlier buys, so a third gets 999 and the power is
			// left untouched.
			Assert.Equal(999, m.ActualizarCompraFichaje(1003));
			Assert.Equal(poder, m.objetoplayer.poder);

			// The sale returns the slot it frees. The next purchase then gets that same slot, 14,
			// as the assert below it shows.
			Assert.Equal(14, m.BorrarYActualizarJugadorAlVender(1001));
			Assert.Equal(50, m.objetoplayer.monedas);
			Assert.Equal(poder + 100, m.objetoplayer.poder);
			Assert.Equal(14, m.ActualizarCompraFichaje(1003));
		}

		[Fact]
		public void WonMatch_OpensTheNextAndTheLastOneUnlocksTheNextTournament()
		{
			new Run();
			Manager m = Manager.Instance;
			// Match 2 is set as the current one, so the win marks team 3 as won and not team 4,
			// and tournament 1 stays locked.
			m.objetoFinPartido.idPartidoActual = 2;
			m.ActualizarPartidoGanado();
			Assert.True(CargarBBDD.Instance.RecuperarEquipo(3).ganado);
			Assert.False(CargarBBDD.Instance.RecuperarEquipo(4).ganado);
			Assert.Equal(1, m.torneos[1].bloqueado);

			// Winning match 4 is what clears tournament 1's lock and sets torneoRegalo to 1.
			m.objetoFinPartido.idPartidoActual = 4;
			m.ActualizarPartidoGanado();
			Assert.Equal(0, m.torneos[1].bloqueado);
			Assert.Equal(1, (int)m.torneoRegalo);
		}
	}
}
