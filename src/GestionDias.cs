using UnityEngine;
using System;

/// <summary>
/// Lo que hace esta escena es controlar la fecha de la última vez que ha jugado y compararla con la actual.
/// Nos yuda a saber si a pasado  un dia o más de un dia entre medias.
/// Tambien controla la fecha de el ultimo banner de publicidad comprobando la fecha actual con la del banner. Activa el banner cuando han pasado al menos 3 minutos.
/// </summary>
public class GestionDias : MonoBehaviour {

    /// <summary>
    /// Esta variable guarda la fecha actual 
    /// </summary>
    
    DateTime dateTimeNow;   //fecha dia
    /// <summary>
    /// Reward date is kept at day precision; the advert date keeps the full time.
    /// </summary>
    DateTime startDateReward;  //fecha cuando incia el juego 
    DateTime startDatePubli;   //fecha publicidad
	
    // Use this for initialization
	void Start () {
        //Si la fecha no existe
        if(!PlayerPrefs.HasKey("StartDateReward"))
        {
            startDateReward = DateTime.Today.Date; //fecha actual dia
            PlayerPrefs.SetString("StartDateReward",DateTime.Today.Date.ToString());//Creamos el valor StartDateReward si no existe
            PlayerPrefs.SetInt("RegaloDaily",1); //Creamos tambien que el RegaloDaily si no existe en nivel 1

        }
        else
        {
            startDateReward = DateTime.Parse(PlayerPrefs.GetString("StartDateReward")); //Si existe que la fecha de hoy sea la fecha de hoy "StartDateReward"
        }
       
        //Si la fecha para la publicidad no existe
        if(!PlayerPrefs.HasKey("StartDatePubli"))
        {
            startDatePubli = DateTime.Now; //Es la fecha actual 
            PlayerPrefs.SetString("StartDatePubli", DateTime.Now.ToString()); // Creamos el valor StartDatePubli por si no existe
            PlayerPrefs.SetInt("ContadorPubli", 0);  //Si no existe lo ponemos a cero
        }
        else
        {
            startDatePubli = DateTime.Parse(PlayerPrefs.GetString("StartDatePubli"));  //Si existe la fecha de la publicidad cogemos la fecha de la publicidad quye tenemos guardada
        }

        dateTimeNow = DateTime.Now; // Cogemos la fecha actual 
        
        // Compares calendar dates, so 23:59 to 00:01 counts as 1 day.
        int numeroDias = dateTimeNow.Date.Subtract(startDateReward.Date).Days; //Comprovamos la fecha que tenemos guardada y la compramos con la fecha actual con los dias.
        // Cast truncates, so 2.9 minutes gives 2 and shows no advert.
        int numeroPubli = (int)dateTimeNow.Subtract(startDatePubli).TotalMinutes; //Calculamos los miniutos que han pasado.
      
        
     //--------------------Comprovación de dias------------------------

        if(numeroDias == 1)//Entre la fecha guardada y la fecha actual a pasado 1 dia!
        {
            // Stores Now with the time, but only the Date part is read back, so the next check
            // stays calendar-based.
            PlayerPrefs.SetString("StartDateReward", DateTime.Now.ToString());//Actualizamos la fecha actual
            PlayerPrefs.SetInt("ActivarDaily",1); //Activamos el Daily
            int regalo = PlayerPrefs.GetInt("RegaloDaily"); //Guardamos en una variable local el que podra conseguir por el dia, lo guardamos y sumamos +1
            regalo++;
            // Streak rises by one each day and is capped, e.g. 4 goes to 5 and 5 stays 5.
            if (regalo > 5) // Máximo 5.
            {
                regalo = 5;
            }
            PlayerPrefs.SetInt("RegaloDaily", regalo); //Guardamos la variable local en la variable estatica.
            
        } else if(numeroDias >= 2){
            PlayerPrefs.SetInt("RegaloDaily", 1); //Al pasar mas de 1 dia regalo = 1
            PlayerPrefs.SetInt("ActivarDaily", 1); //actualizamos todo!
            PlayerPrefs.SetInt("RegaloCompletado", 0); //reseteamos el regalo 
            PlayerPrefs.SetString("StartDateReward", DateTime.Now.ToString());
        }

      

     //--------------------Comprovación de dias fin------------------------

        //Comprovación de publicidad si pasan 3 minutos hasta aparecer otra vez.
        if(numeroPubli >= 3 && !PlayerPrefs.HasKey("QuitarPubli"))
        {
            //Actualizamos y reiniciamos contador de la publicidad y de la fecha.
            PlayerPrefs.SetInt("ContadorPubli", 1);
            // Resetting the date starts the next 3-minute wait from now.
            PlayerPrefs.SetString("StartDatePubli", DateTime.Now.ToString());
        }
	}
}
