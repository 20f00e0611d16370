/*
 * Picks match actions by weighted random draws and, for each pick, a special skill the acting
 * player can afford. A repeating timer runs UpdateIA, which may queue a shot or pass in _accion
 * and raise _tieneAccionPensada. Callers read these through accion and tieneAccionPensada, whose
 * getters clear them so each decision is taken once. The Elige methods return their choice
 * directly, and every pick refreshes habilidadUsada through CalculaHabilidadEspecial.
 */
using System.Collections.Generic;
using UnityEngine;
public class IAController : MonoBehaviour {
  private const float DISTANCIA_MAX_CHUTAR = 0.2230803f;
  private const float DISTANCIA_MIN_CHUTAR = 0.1428218f;
  private const float PROB_IA_HABILIDAD_ESPECIAL = 0.3f;
  public Habilidad habilidadUsada;
  private PlayerController.TiposAccion _accion;
  private bool _tieneAccionPensada;
  private bool _puedePensar;
  private void Start() {
    habilidadUsada = null;
    // The first run is immediate, then every 1.8 seconds; the timer keeps firing while puedePensar
    // is false, and UpdateIA just returns.
    InvokeRepeating("UpdateIA", 0f, 1.8f);
  }
  private void UpdateIA() {
    if (!puedePensar) {
      return;
    }
    JugadorCampo jugador = SingletonGameLogic<GameLogic>.Instance.jugadorPosesion;
    if (jugador.datos.idEquipo == 1) {
      return;
    }
    int numCercanos = jugador.listaJugadoresCercanos.Count;
    float distanciaPortero = Vector2.Distance(SingletonGameLogic<GameLogic>.Instance.porteroAChutar.transform.position, jugador.transform.position);
    float probChutar = 0f;
    // Within the minimum distance of the goalkeeper a shot is certain; otherwise the chance is one
    // minus the clamped distance over the maximum, so 0.18 gives 1 - 0.18/0.2230803 ≈ 0.19 and the
    // maximum or beyond gives 0.
    if (distanciaPortero < DISTANCIA_MIN_CHUTAR) {
      probChutar = 1f;
    } else if (probChutar < DISTANCIA_MAX_CHUTAR) {
      probChutar = 1f - Mathf.Clamp(distanciaPortero, DISTANCIA_MIN_CHUTAR, DISTANCIA_MAX_CHUTAR) / DISTANCIA_MAX_CHUTAR;
    }
    float aleatorio = Random.Range(0f, 1f);
    if (aleatorio <= probChutar) {
      _accion = PlayerController.TiposAccion.Chutar;
      CalculaHabilidadEspecial(_accion, jugador);
      _tieneAccionPensada = true;
      return;
    }
    float probPasar;
    switch (numCercanos) {
      case 0:
        probPasar = 0.1f;
        break;
      case 1:
        probPasar = 0.25f;
        break;
      case 2:
        probPasar = 0.5f;
        break;
      default:
        probPasar = 0.9f;
        break;
    }
    // The shot draw is reused, so a pass needs a draw above probChutar and at most probPasar; with
    // 0.19 and two nearby players that is 0.19 to 0.5. Otherwise nothing is queued.
    if (aleatorio <= probPasar) {
      _accion = PlayerController.TiposAccion.Pasar;
      CalculaHabilidadEspecial(_accion, jugador);
      _tieneAccionPensada = true;
    }
  }
  public virtual PlayerController.TiposAccion EligeChutarPasarORegatear(JugadorCampo jc) {
    PlayerController.TiposAccion tipo;
    // The draw falls in back-to-back bands sized by the stats: with disparo 2, pase 3 and regate
    // 5, a draw of 4 is past 2 but under 5, so Pasar.
    float valor = Random.Range(0f, jc.datos.valordisparo + jc.datos.valorpase + jc.datos.valorregate);
    if (valor < jc.datos.valordisparo) {
      tipo = PlayerController.TiposAccion.Chutar;
    } else if (valor < jc.datos.valordisparo + jc.datos.valorpase) {
      tipo = PlayerController.TiposAccion.Pasar;
    } else {
      tipo = PlayerController.TiposAccion.Regatear;
    }
    CalculaHabilidadEspecial(tipo, jc);
    return tipo;
  }
  public virtual PlayerController.TiposAccion EligeChutarOPasar(JugadorCampo jc) {
    PlayerController.TiposAccion tipo;
    float valor = Random.Range(0f, jc.datos.valordisparo + jc.datos.valorpase);
    if (valor < jc.datos.valordisparo) {
      tipo = PlayerController.TiposAccion.Chutar;
    } else {
      tipo = PlayerController.TiposAccion.Pasar;
    }
    CalculaHabilidadEspecial(tipo, jc);
    return tipo;
  }
  public virtual PlayerController.TiposAccion EligeAguantarOEntrar(JugadorCampo jc) {
    PlayerController.TiposAccion tipo;
    float valor = Random.Range(0f, jc.datos.valordefensa + jc.datos.valordefensa);
    if (valor < jc.datos.valordefensa) {
      tipo = PlayerController.TiposAccion.Aguantar;
    } else {
      tipo = PlayerController.TiposAccion.Entrada;
    }
    CalculaHabilidadEspecial(tipo, jc);
    return tipo;
  }
  public virtual PlayerController.TiposAccion EligeAtajarODespejar(JugadorCampo portero) {
    PlayerController.TiposAccion tipo;
    float valor = Random.Range(0f, 1f);
    if (valor < 0.5f) {
      tipo = PlayerController.TiposAccion.PorteroAtajar;
    } else {
      tipo = PlayerController.TiposAccion.PorteroDespejar;
    }
    CalculaHabilidadEspecial(tipo, portero);
    return tipo;
  }
  private void CalculaHabilidadEspecial(PlayerController.TiposAccion tipoAccion, JugadorCampo jc) {
    // The int Range upper bound is exclusive, so the index is valid; the skill is kept only if
    // current energy covers its cost, else habilidadUsada is cleared.
    List<Habilidad> habilidades = jc.datos.GetHabilidadesDelTipo(tipoAccion);
    if (habilidades.Count != 0) {
      Habilidad habilidad = habilidades[Random.Range(0, habilidades.Count)];
      if (jc.datos.valorenergiaactual >= habilidad.energia) {
        habilidadUsada = habilidad;
        return;
      }
    }
    habilidadUsada = null;
  }
  /// <summary>
  /// Reading returns the queued action and resets it to Ninguna, so a second read sees none.
  /// </summary>
  public PlayerController.TiposAccion accion {
    get {
      PlayerController.TiposAccion valor = _accion;
      _accion = PlayerController.TiposAccion.Ninguna;
      return valor;
    }
    set { _accion = value; }
  }
  public bool tieneAccionPensada {
    get {
      bool valor = _tieneAccionPensada;
      _tieneAccionPensada = false;
      return valor;
    }
    set { _tieneAccionPensada = value; }
  }
  public bool puedePensar {
    get { return _puedePensar; }
    set { _puedePensar = value; }
  }
}
