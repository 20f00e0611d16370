using UnityEngine;

/// <summary>
/// Clase para el aviso del final de la animacion de una secuencia
/// </summary>
public class AnimAvisoFinalSecuencia : AnimacionBase
{
    #region Delegados

    public static event AnimacionBase.AnimAction OnSequenceFinished;

    #endregion

    void OnEnable()
    {
        // Invoke schedules the finish notification instead of raising it inside OnEnable itself.
        Invoke( "NotifyFinished", 0f );
    }

    void OnDisable()
    {
        OnSequenceFinished();
    }

    private void NotifyFinished()
    {
        Finished();
    }
}
