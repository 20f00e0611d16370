using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using UnityEngine;

/// <summary>
/// The game's SQLite database, kept in the data folder. When the file is not there it is created
/// from the text of Resources/BBDD.sql. Values go into the SQL only as parameters, named @p0, @p1
/// and so on in the order they are passed.
/// </summary>
public class CargarBBDD : Singleton<CargarBBDD>
{
	// In the order of Jugador's longer constructor, which takes pase, regate, disparo.
	private const string COLUMNAS_JUGADOR = "idjugador, numerocampo, nombre, posicion, idEquipo, valorglobal, valorvelocidad, valordefensa, valorpase, valorregate, valordisparo, valorenergiaactual, valorenergiamaxima, valorexperienciaactual, valorexperienciamaxima, valornivelactual, valornivelmaximo, valorfoto, valorEstrellas, valorEsTitular, valorPrecioMoneda, valorPrecioPoder, valorPiel, idHabilidad1, idHabilidad2, idHabilidad3";

	// In the order of Equipo's constructor.
	private const string COLUMNAS_EQUIPO = "poder, dificultad, cantidadPremio, premio, idEquipo, nombre, idTorneo, escudo, camiseta, ganado";

	[HideInInspector]
	public bool dbAbierta;

	private SqliteConnection conexion;

	void Awake()
	{
		string ruta = Path.Combine(Application.persistentDataPath, "BBDD.db");
		bool existe = File.Exists(ruta);
		conexion = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = ruta }.ToString());
		conexion.Open();
		if (!existe)
		{
			Ejecutar(Resources.Load<TextAsset>("BBDD").text);
		}
		dbAbierta = true;
	}

	/// <summary>
	/// Team 1 is the user's. Null when no team has that id.
	/// </summary>
	public Equipo RecuperarEquipo(int idEquipo)
	{
		return LeerEquipos("WHERE idEquipo = @p0", idEquipo).FirstOrDefault();
	}

	/// <summary>
	/// The team's line-up: the players on field numbers 1 to 11, the keeper first.
	/// </summary>
	public List<Jugador> RecuperarTitularesPorEquipo(int idEquipo)
	{
		return LeerJugadores("WHERE idEquipo = @p0 AND numerocampo BETWEEN 1 AND 11 ORDER BY numerocampo", idEquipo);
	}

	/// <summary>
	/// The score sent to the leaderboards: the tournament matches won, whose reward is collected.
	/// </summary>
	public int RecuperarScore()
	{
		return Leer("SELECT COUNT(*) FROM Equipo WHERE idEquipo <> 1 AND premio = 'nulo'", l => l.GetInt32(0))[0];
	}

	public List<Habilidad> CargarHabilidadesLista()
	{
		return Leer("SELECT idhabilidad, keyNombre, bonificacion, atributo, energia, poder FROM Habilidad ORDER BY idhabilidad",
			l => new Habilidad(l.GetInt32(0), l.GetString(1), l.GetInt32(2), l.GetString(3), l.GetInt32(4), l.GetString(5)));
	}

	/// <summary>
	/// Null past the last reward of the list.
	/// </summary>
	public DailyReward RecuperarDailyReward(int idDaily)
	{
		return Leer("SELECT idDaily, tipoReward, cantidadReward FROM DailyReward WHERE idDaily = @p0",
			l => new DailyReward(l.GetInt32(0), l.GetString(1), l.GetInt32(2)), idDaily).FirstOrDefault();
	}

	/// <summary>
	/// Kit n is the shirt "color" and n in three digits, worn by the user's team in the match.
	/// </summary>
	public void CambiarEquipacion(int numEquipacion)
	{
		Ejecutar("UPDATE Equipo SET camiseta = @p0 WHERE idEquipo = 1", "color" + numEquipacion.ToString("000"));
	}

	public void TorneoFichajeDesbloqueado(int idTorneo)
	{
		Ejecutar("UPDATE Torneo SET mercadodesbloqueado = 0 WHERE idTorneo = @p0", idTorneo);
	}

	public void ActualizarPlayerPrefTorneoFichaje(int idTorneo)
	{
		PlayerPrefs.SetInt("fichajetorneo", idTorneo);
	}

	public string getNombre(int idjugador)
	{
		return DatoJugador("nombre", idjugador);
	}

	public string getPosicion(int idjugador)
	{
		return DatoJugador("posicion", idjugador);
	}

	public string getfoto(int idjugador)
	{
		return DatoJugador("valorfoto", idjugador);
	}

	public string getestitular(int idjugador)
	{
		return DatoJugador("valorEsTitular", idjugador);
	}

	public string getpiel(int idjugador)
	{
		return DatoJugador("valorPiel", idjugador);
	}

	/// <summary>
	/// Empty for an id the database lacks, so GameLogic names such a rival player itself.
	/// </summary>
	private string DatoJugador(string columna, int idjugador)
	{
		return Leer("SELECT " + columna + " FROM Jugador WHERE idjugador = @p0", l => l.GetString(0), idjugador).FirstOrDefault() ?? string.Empty;
	}

	/// <summary>
	/// Players of the rows that the rest of the query (WHERE, ORDER BY) picks.
	/// </summary>
	public List<Jugador> LeerJugadores(string resto, params object[] valores)
	{
		return Leer("SELECT " + COLUMNAS_JUGADOR + " FROM Jugador " + resto, l => new Jugador(
			l.GetInt32(0), l.GetInt32(1), l.GetString(2), l.GetString(3), l.GetInt32(4), l.GetInt32(5), l.GetInt32(6), l.GetInt32(7),
			l.GetInt32(8), l.GetInt32(9), l.GetInt32(10), l.GetInt32(11), l.GetInt32(12), l.GetInt32(13), l.GetInt32(14), l.GetInt32(15),
			l.GetInt32(16), l.GetString(17), l.GetInt32(18), l.GetString(19), l.GetInt32(20), l.GetInt32(21), l.GetString(22),
			l.GetInt32(23), l.GetInt32(24), l.GetInt32(25)), valores);
	}

	public List<Equipo> LeerEquipos(string resto, params object[] valores)
	{
		return Leer("SELECT " + COLUMNAS_EQUIPO + " FROM Equipo " + resto, l => new Equipo(
			l.GetInt32(0), l.GetString(1), l.GetInt32(2), l.GetString(3), l.GetInt32(4), l.GetString(5), l.GetInt32(6),
			l.GetString(7), l.GetString(8), l.GetInt32(9) == 1), valores);
	}

	public List<T> Leer<T>(string sql, Func<SqliteDataReader, T> fila, params object[] valores)
	{
		List<T> lista = new List<T>();
		using (SqliteCommand comando = Comando(sql, valores))
		using (SqliteDataReader lector = comando.ExecuteReader())
		{
			while (lector.Read())
			{
				lista.Add(fila(lector));
			}
		}
		return lista;
	}

	public void Ejecutar(string sql, params object[] valores)
	{
		using (SqliteCommand comando = Comando(sql, valores))
		{
			comando.ExecuteNonQuery();
		}
	}

	private SqliteCommand Comando(string sql, object[] valores)
	{
		SqliteCommand comando = conexion.CreateCommand();
		comando.CommandText = sql;
		for (int i = 0; i < valores.Length; i++)
		{
			comando.Parameters.AddWithValue("@p" + i, valores[i]);
		}
		return comando;
	}
}
