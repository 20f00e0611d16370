/*
 * Holds up to three transforms ordered nearest to farthest from the owning player, measured when
 * each is added. Add skips the owner itself, inserts before the first farther entry, then trims
 * past the third. The other IList members pass straight to the inner list, so Insert and the
 * indexer setter bypass both ordering and the cap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ListaJugadoresCercanos : IList<Transform> {
  private const int CAPACIDAD = 3;
  private List<Transform> listaInterna;
  private JugadorCampo jugador;
  public ListaJugadoresCercanos(JugadorCampo j) {
    listaInterna = new List<Transform>(CAPACIDAD);
    jugador = j;
  }
  public void Add(Transform item) {
    if (item == jugador.transform) {
      return;
    }
    InsertByDistance(item);
    while (listaInterna.Count > CAPACIDAD) {
      listaInterna.RemoveAt(CAPACIDAD);
    }
  }
  private void InsertByDistance(Transform nuevoOponente) {
    // Defaults to the end, so a new entry tied with existing ones goes after them; distances 0.1,
    // 0.3, 0.5 with a new 0.2 give index 1, and Add then drops 0.5.
    int indice = listaInterna.Count;
    float distanciaNuevo = Vector2.Distance(jugador.transform.position, nuevoOponente.position);
    foreach (Transform oponente in listaInterna) {
      float distancia = Vector2.Distance(jugador.transform.position, oponente.position);
      if (distancia > distanciaNuevo) {
        indice = listaInterna.IndexOf(oponente);
        break;
      }
    }
    listaInterna.Insert(indice, nuevoOponente);
  }
  public int IndexOf(Transform item) {
    return listaInterna.IndexOf(item);
  }
  public void Insert(int index, Transform item) {
    listaInterna.Insert(index, item);
  }
  public void RemoveAt(int index) {
    listaInterna.RemoveAt(index);
  }
  public void Clear() {
    listaInterna.Clear();
  }
  public bool Contains(Transform item) {
    return listaInterna.Contains(item);
  }
  public void CopyTo(Transform[] array, int arrayIndex) {
    listaInterna.CopyTo(array, arrayIndex);
  }
  public bool Remove(Transform item) {
    return listaInterna.Remove(item);
  }
  public IEnumerator<Transform> GetEnumerator() {
    return listaInterna.GetEnumerator();
  }
  IEnumerator IEnumerable.GetEnumerator() {
    return listaInterna.GetEnumerator();
  }
  public Transform this[int index] {
    get { return listaInterna[index]; }
    set { listaInterna[index] = value; }
  }
  public int Count {
    get { return listaInterna.Count; }
  }
  public bool IsReadOnly {
    get { return false; }
  }
}
