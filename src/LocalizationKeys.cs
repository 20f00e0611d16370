/// <summary>
/// Keys looked up in the localization tables. The string values, not the constant names, must match
/// the table entries exactly, including case.
/// </summary>
public class LocalizationKeys {
  /// <summary>
  /// Language names must match the names the Localization system reports and accepts for language.
  /// </summary>
  public const string LANGUAGE_ENGLISH = "English";
  /// <summary>
  /// Each value is a C# const, so code that uses it gets the string copied in when it is compiled.
  /// Changing a value here only takes effect in callers that are compiled again.
  /// </summary>
  public const string LANGUAGE_FRENCH = "French";
  public const string LANGUAGE_PORTUGUESE = "Portuguese";
  public const string LANGUAGE_ITALIAN = "Italian";
  public const string LANGUAGE_SPANISH = "Spanish";
  public const string LANGUAGE_GERMAN = "German";
  public const string LANGUAGE_TURKISH = "Turkish";
  /// <summary>
  /// Button captions during a match.
  /// </summary>
  public const string DRIBBLE_KEY = "Dribble";
  public const string CONTINUE_KEY = "Continue";
  public const string PASS_KEY = "Pass";
  public const string SHOOT_KEY = "Shoot";
  /// <summary>
  /// This value and the next two are Spanish words, while their neighbours are English. The lookup
  /// goes by the value, so the tables must hold Despejar, Atajar and Sacar as they are written
  /// here.
  /// </summary>
  public const string DESPEJAR_KEY = "Despejar";
  public const string ATAJAR_KEY = "Atajar";
  public const string SACAR_KEY = "Sacar";
  /// <summary>
  /// This constant has no _KEY suffix, but it is looked up the same way as the button keys around
  /// it. The value joins two words with no separator, as AguantarPos.
  /// </summary>
  public const string AGUANTAR_POS = "AguantarPos";
  public const string PAUSE = "Pause";
  /// <summary>
  /// The value Entrada is also the name of an action type. Here it is only a text key, and the two
  /// are not linked by this class.
  /// </summary>
  public const string TEXTO_BOTON_ENTRAR = "Entrada";
  public const string ABANDON = "Abandon";
  /// <summary>
  /// Commentary lines come in three variants, numbered 1 to 3, for each event. Every variant needs
  /// an entry in each language.
  /// </summary>
  public const string COMENTARIO_INICIO1 = "commentInicio1";
  /// <summary>
  /// The three inicio keys start with a lowercase c, while every other commentary key starts with
  /// Comment. Because case must match, a table entry written as CommentInicio would not be found.
  /// </summary>
  public const string COMENTARIO_INICIO2 = "commentInicio2";
  public const string COMENTARIO_INICIO3 = "commentInicio3";
  public const string COMENTARIO_SACAR1 = "CommentSacar1";
  public const string COMENTARIO_SACAR2 = "CommentSacar2";
  public const string COMENTARIO_SACAR3 = "CommentSacar3";
  public const string COMENTARIO_SHOOT1 = "CommentShoot1";
  public const string COMENTARIO_SHOOT2 = "CommentShoot2";
  public const string COMENTARIO_SHOOT3 = "CommentShoot3";
  /// <summary>
  /// The intention keys (IntencionDespejar) and the result keys (Despejar, NoDespeja) are separate
  /// entries. Each of them needs its own three variants.
  /// </summary>
  public const string COMENTARIO_INTENCION_DESPEJAR1 = "CommentIntencionDespejar1";
  public const string COMENTARIO_INTENCION_DESPEJAR2 = "CommentIntencionDespejar2";
  public const string COMENTARIO_INTENCION_DESPEJAR3 = "CommentIntencionDespejar3";
  public const string COMENTARIO_DESPEJAR1 = "CommentDespejar1";
  public const string COMENTARIO_DESPEJAR2 = "CommentDespejar2";
  public const string COMENTARIO_DESPEJAR3 = "CommentDespejar3";
  public const string COMENTARIO_RECIBE_DESPEJE1 = "CommentRecibeDespeje1";
  public const string COMENTARIO_RECIBE_DESPEJE2 = "CommentRecibeDespeje2";
  public const string COMENTARIO_RECIBE_DESPEJE3 = "CommentRecibeDespeje3";
  /// <summary>
  /// The value stem NoDespeja matches the constant stem. The same holds for NoIntercepta below, but
  /// not for NO_ATRAPAR, which is described above.
  /// </summary>
  public const string COMENTARIO_NO_DESPEJA1 = "CommentNoDespeja1";
  public const string COMENTARIO_NO_DESPEJA2 = "CommentNoDespeja2";
  public const string COMENTARIO_NO_DESPEJA3 = "CommentNoDespeja3";
  public const string COMENTARIO_INTENCION_ATRAPAR1 = "CommentIntencionAtrapar1";
  public const string COMENTARIO_INTENCION_ATRAPAR2 = "CommentIntencionAtrapar2";
  public const string COMENTARIO_INTENCION_ATRAPAR3 = "CommentIntencionAtrapar3";
  public const string COMENTARIO_ATRAPAR1 = "CommentAtrapar1";
  public const string COMENTARIO_ATRAPAR2 = "CommentAtrapar2";
  public const string COMENTARIO_ATRAPAR3 = "CommentAtrapar3";
  /// <summary>
  /// The constant is named ATRAPAR, but the key text is NoAtrapa. Look it up by the value.
  /// </summary>
  public const string COMENTARIO_NO_ATRAPAR1 = "CommentNoAtrapa1";
  public const string COMENTARIO_NO_ATRAPAR2 = "CommentNoAtrapa2";
  public const string COMENTARIO_NO_ATRAPAR3 = "CommentNoAtrapa3";
  /// <summary>
  /// Descanso and SacarDescanso further down are separate keys. One does not fall back to the
  /// other.
  /// </summary>
  public const string COMENTARIO_DESCANSO1 = "CommentDescanso1";
  public const string COMENTARIO_DESCANSO2 = "CommentDescanso2";
  public const string COMENTARIO_DESCANSO3 = "CommentDescanso3";
  public const string COMENTARIO_PASAR1 = "CommentPasar1";
  public const string COMENTARIO_PASAR2 = "CommentPasar2";
  public const string COMENTARIO_PASAR3 = "CommentPasar3";
  public const string COMENTARIO_INTENCION_INTERCEPTAR1 = "CommentIntencionInterceptar1";
  public const string COMENTARIO_INTENCION_INTERCEPTAR2 = "CommentIntencionInterceptar2";
  public const string COMENTARIO_INTENCION_INTERCEPTAR3 = "CommentIntencionInterceptar3";
  public const string COMENTARIO_INTERCEPTA1 = "CommentIntercepta1";
  public const string COMENTARIO_INTERCEPTA2 = "CommentIntercepta2";
  public const string COMENTARIO_INTERCEPTA3 = "CommentIntercepta3";
  public const string COMENTARIO_NO_INTERCEPTA1 = "CommentNoIntercepta1";
  public const string COMENTARIO_NO_INTERCEPTA2 = "CommentNoIntercepta2";
  public const string COMENTARIO_NO_INTERCEPTA3 = "CommentNoIntercepta3";
  public const string COMENTARIO_RECIBE_PASE1 = "CommentRecibePase1";
  public const string COMENTARIO_RECIBE_PASE2 = "CommentRecibePase2";
  public const string COMENTARIO_RECIBE_PASE3 = "CommentRecibePase3";
  /// <summary>
  /// Marcar, Gol and MarcarGol are three separate families of keys. Each has its own three
  /// variants, nine entries in all.
  /// </summary>
  public const string COMENTARIO_MARCAR1 = "CommentMarcar1";
  public const string COMENTARIO_MARCAR2 = "CommentMarcar2";
  public const string COMENTARIO_MARCAR3 = "CommentMarcar3";
  public const string COMENTARIO_INTENCION_ENTRAR1 = "CommentIntencionEntrar1";
  public const string COMENTARIO_INTENCION_ENTRAR2 = "CommentIntencionEntrar2";
  public const string COMENTARIO_INTENCION_ENTRAR3 = "CommentIntencionEntrar3";
  /// <summary>
  /// SiEntrada and Entrada are separate keys, and so are SiDribla and IntencionDriblar below. The
  /// verb forms in the values differ between them: Entrada against Entrar, Dribla against Driblar.
  /// </summary>
  public const string COMENTARIO_SI_ENTRADA1 = "CommentSiEntrada1";
  public const string COMENTARIO_SI_ENTRADA2 = "CommentSiEntrada2";
  public const string COMENTARIO_SI_ENTRADA3 = "CommentSiEntrada3";
  public const string COMENTARIO_ENTRADA1 = "CommentEntrada1";
  public const string COMENTARIO_ENTRADA2 = "CommentEntrada2";
  public const string COMENTARIO_ENTRADA3 = "CommentEntrada3";
  public const string COMENTARIO_SI_DRIBLA1 = "CommentSiDribla1";
  public const string COMENTARIO_SI_DRIBLA2 = "CommentSiDribla2";
  public const string COMENTARIO_SI_DRIBLA3 = "CommentSiDribla3";
  public const string COMENTARIO_INTENCION_DRIBLAR1 = "CommentIntencionDriblar1";
  public const string COMENTARIO_INTENCION_DRIBLAR2 = "CommentIntencionDriblar2";
  public const string COMENTARIO_INTENCION_DRIBLAR3 = "CommentIntencionDriblar3";
  public const string COMENTARIO_BALON_VIAJA1 = "CommentBalonViaja1";
  public const string COMENTARIO_BALON_VIAJA2 = "CommentBalonViaja2";
  public const string COMENTARIO_BALON_VIAJA3 = "CommentBalonViaja3";
  public const string COMENTARIO_GOL1 = "CommentGol1";
  public const string COMENTARIO_GOL2 = "CommentGol2";
  public const string COMENTARIO_GOL3 = "CommentGol3";
  public const string COMENTARIO_MARCAR_GOL1 = "CommentMarcarGol1";
  public const string COMENTARIO_MARCAR_GOL2 = "CommentMarcarGol2";
  public const string COMENTARIO_MARCAR_GOL3 = "CommentMarcarGol3";
  public const string COMENTARIO_ME_MARCAN1 = "CommentMeMarcan1";
  public const string COMENTARIO_ME_MARCAN2 = "CommentMeMarcan2";
  public const string COMENTARIO_ME_MARCAN3 = "CommentMeMarcan3";
  public const string COMENTARIO_SACAR_DESCANSO1 = "CommentSacarDescanso1";
  public const string COMENTARIO_SACAR_DESCANSO2 = "CommentSacarDescanso2";
  public const string COMENTARIO_SACAR_DESCANSO3 = "CommentSacarDescanso3";
  /// <summary>
  /// The end-of-match commentary keys for a win, a loss and a draw are separate from the result
  /// keys PartidoWin, PartidoLost and PartidoEmpate, and from Victoria, Derrota and Empate. Each of
  /// these sets is its own group of entries.
  /// </summary>
  public const string COMENTARIO_FIN_VICTORIA1 = "CommentFinVictoria1";
  public const string COMENTARIO_FIN_VICTORIA2 = "CommentFinVictoria2";
  public const string COMENTARIO_FIN_VICTORIA3 = "CommentFinVictoria3";
  public const string COMENTARIO_FIN_DERROTA1 = "CommentFinDerrota1";
  public const string COMENTARIO_FIN_DERROTA2 = "CommentFinDerrota2";
  public const string COMENTARIO_FIN_DERROTA3 = "CommentFinDerrota3";
  public const string COMENTARIO_FIN_EMPATE1 = "CommentFinEmpate1";
  public const string COMENTARIO_FIN_EMPATE2 = "CommentFinEmpate2";
  public const string COMENTARIO_FIN_EMPATE3 = "CommentFinEmpate3";
  /// <summary>
  /// Push notification texts.
  /// </summary>
  public const string NOTIFICACION_DAILY1 = "dailyreward1";
  /// <summary>
  /// There are two daily reward texts, numbered 1 and 2, with no third variant.
  /// </summary>
  public const string NOTIFICACION_DAILY2 = "dailyreward2";
  /// <summary>
  /// Lowercase difficulty keys, which are separate entries from Easy, Medium and Hard further down.
  /// </summary>
  public const string DIFICULTAD_FACIL = "dificultadfacil";
  public const string DIFICULTAD_MEDIA = "dificultadmedia";
  public const string DIFICULTAD_DIFICIL = "dificultaddificil";
  /// <summary>
  /// Here the constant name is Spanish and the value is the English word difficulty, unlike the
  /// three lowercase Spanish keys just above it.
  /// </summary>
  public const string DIFICULTAD = "difficulty";
  public const string VENTANA_VENDER = "ventanavender";
  public const string VENTANA_COMPRAR = "ventanacomprar";
  public const string PUNTOS_ESTRELLA = "puntosestrella";
  /// <summary>
  /// The bottle keys use a two-digit number padded with a zero, as in botellas01. The tip keys have
  /// no padding, so the two patterns cannot be built the same way.
  /// </summary>
  public const string BOTELLAS1 = "botellas01";
  public const string BOTELLAS2 = "botellas02";
  public const string BOTELLAS3 = "botellas03";
  public const string VENTANA_11 = "ventana11";
  /// <summary>
  /// The value chutar is lowercase and separate from SHOOT_KEY.
  /// </summary>
  public const string ACCION_CHUTAR = "chutar";
  public const string NOTIFICACION_ENERGIA = "notificacionenergia";
  /// <summary>
  /// Main menu entries.
  /// </summary>
  public const string LANGUAGE_KEY = "Language";
  public const string SOUNDS_KEY = "Sounds";
  public const string MUSIC_KEY = "Music";
  public const string HISTORY_KEY = "History";
  /// <summary>
  /// The constant name is plural, ONLINE_KEYS, but it holds the single key Online.
  /// </summary>
  public const string ONLINE_KEYS = "Online";
  public const string CREDITS_KEY = "Credits";
  public const string BACK_KEY = "Back";
  public const string REWARDS_KEY = "Rewards";
  public const string PLAY_KEY = "Play";
  /// <summary>
  /// This entry differs from PLAY_KEY only by case, and the two are distinct entries.
  /// </summary>
  public const string PLAY_BUTTON_GAME = "play";
  public const string YOURTEAM_KEY = "YourTeam";
  /// <summary>
  /// The value is only the word Coming, shorter than the constant name suggests.
  /// </summary>
  public const string COMINGSOON_KEY = "Coming";
  public const string BUY_KEY = "Buy";
  public const string SELL_KEY = "Sell";
  public const string NEXT_KEY = "Next";
  public const string MARKET_KEY = "Market";
  public const string LEVELUP_KEY = "LevelUp";
  public const string ENERGY_KEY = "Energy";
  public const string LOADING_KEY = "Loading";
  public const string EASY_KEY = "Easy";
  public const string MEDIUM_KEY = "Medium";
  public const string HARD_KEY = "Hard";
  public const string MATCH_KEY = "Match";
  public const string UNLOCK_KEY = "Unlock";
  /// <summary>
  /// Unlock messages, one for each competition.
  /// </summary>
  public const string UNLOCKTRAINING_KEY = "unlock_TrainingTrial";
  public const string UNLOCKMEDAL_KEY = "unlock_MedalLeague";
  public const string UNLOCKSTAR_KEY = "unlock_StarCup";
  public const string UNLOCKFIRE_KEY = "unlock_FireCup";
  public const string UNLOCKTHUNDER_KEY = "unlock_ThunderCup";
  public const string UNLOCKJUNGLE_KEY = "unlock_JungleCup";
  /// <summary>
  /// These result keys mix a Spanish prefix with an English ending for the win and the loss, but a
  /// Spanish ending for the draw.
  /// </summary>
  public const string WIN_KEY = "PartidoWin";
  public const string LOST_KEY = "PartidoLost";
  public const string EMPATE_KEY = "PartidoEmpate";
  /// <summary>
  /// In-match hints and messages about ads and coins.
  /// </summary>
  public const string COMENTARIO_CAMPO_SCROLL1 = "CommentCampoScroll1";
  public const string COMENTARIO_CAMPO_SCROLL2 = "CommentCampoScroll2";
  public const string COMENTARIO_CAMPO_SCROLL3 = "CommentCampoScroll3";
  public const string COMENTARIO_PUBLICIDAD = "CommentPubli";
  public const string COMENTARIO_MONEDAS = "CommentMonedas";
  public const string VENTANA_PREMIO_TORNEO = "VentanaPremioTorneo";
  /// <summary>
  /// The attribute keys use lowercase snake case.
  /// </summary>
  public const string ATRIBUTO_ATAQUE = "atributo_ataque";
  public const string ATRIBUTO_DEFENSA = "atributo_defensa";
  public const string ATRIBUTO_PASE = "atributo_pase";
  public const string ATRIBUTO_TOTAL = "atributo_total";
  public const string LEVEL = "level";
  /// <summary>
  /// Unlike level, this value uses camel case: levelMax.
  /// </summary>
  public const string LEVEL_MAX = "levelMax";
  public const string RECOMPENSA_JUGADOR = "RecompensaJugador";
  /// <summary>
  /// Loading tips, numbered 1 to 12.
  /// </summary>
  public const string Tip_1 = "tip1";
  public const string Tip_2 = "tip2";
  public const string Tip_3 = "tip3";
  public const string Tip_4 = "tip4";
  public const string Tip_5 = "tip5";
  public const string Tip_6 = "tip6";
  public const string Tip_7 = "tip7";
  public const string Tip_8 = "tip8";
  public const string Tip_9 = "tip9";
  /// <summary>
  /// Tips from 10 upward have two digits and no padding, so a key is made by writing tip followed
  /// by the plain number.
  /// </summary>
  public const string Tip_10 = "tip10";
  public const string Tip_11 = "tip11";
  public const string Tip_12 = "tip12";
  public const string DIA = "day";
  /// <summary>
  /// These are single keys with no number, separate from the numbered end-of-match commentary
  /// variants.
  /// </summary>
  public const string COMENTARIO_FIN_PARTIDO = "finpartido";
  public const string COMENTARIO_FIN_PRIMERA_PARTE = "finprimeraparte";
  /// <summary>
  /// Popup window titles.
  /// </summary>
  public const string VENTANA_BOTELLA_AZUL = "windowbluebottle";
  public const string VENTANA_BOTELLA_ROJA = "windowredbottle";
  public const string VENTANA_PODER = "windowpower";
  public const string VENTANA_EXPERIENCIA = "windowexperience";
  public const string VENTANA_PERDEDOR = "windowloser";
  public const string VENTANA_NIVEL = "windowlevel";
  public const string ESPERAR_VIDEO = "esperar_video";
  public const string CONECTAR_RANKING = "conectar_ranking";
  public const string FREE = "free";
  /// <summary>
  /// The value Ranking starts with a capital, while CONECTAR_RANKING uses the lowercase form inside
  /// conectar_ranking.
  /// </summary>
  public const string RANKING = "Ranking";
  public const string COMPRA_REALIZADA = "compra_realizada";
  public const string COMPRA_CANCELADA = "compra_cancelada";
  public const string ERROR_CONEXION = "error_conexion";
  public const string NO_DATOS_FB = "no_datos_fb";
  public const string CAMBIAR_NOMBRE = "cambiar_nombre";
  public const string LOGOUT = "Logout";
  public const string EQUIPACIONES = "equipaciones";
  public const string MERCADO_EQUIPACIONES = "mercado_equipaciones";
  /// <summary>
  /// Comprado and Equipada start with a capital letter. In the key Equipacion_cambiada the words
  /// come in the opposite order to the constant name.
  /// </summary>
  public const string COMPRADO = "Comprado";
  public const string CAMBIO_EQUIPACION = "Equipacion_cambiada";
  public const string EQUIPADA = "Equipada";
  /// <summary>
  /// Online turn-based match texts.
  /// </summary>
  public const string BUSCAR_PARTIDO = "Buscar";
  public const string VER_PARTIDOS = "Ver_Partidos";
  /// <summary>
  /// This value is written in camel case, connectGoogle, unlike the snake-case keys around it.
  /// </summary>
  public const string CONNECT_GOOGLE_PLAY = "connectGoogle";
  public const string RESULTADO_FINAL = "Resultado_Final";
  public const string MI_PUNTUACION = "Mi_puntuacion";
  public const string PUNTUACION_RIVAL = "Puntuacion_rival";
  public const string VICTORIA = "Victoria";
  public const string DERROTA = "Derrota";
  public const string EMPATE = "Empate";
  public const string FINALIZAR = "Finalizar";
  /// <summary>
  /// partido_ida and partido_vuelta are separate from the shorter ida and vuelta keys below.
  /// </summary>
  public const string PARTIDO_IDA = "partido_ida";
  public const string PARTIDO_VUELTA = "partido_vuelta";
  public const string PARTIDOS_PENDIENTES = "partidos_pendientes";
  public const string PARTIDOS_FINALIZADOS = "partidos_finalizados";
  public const string BUSCAR_PARTIDOS = "buscar_partidos";
  public const string GESTIONAR_EQUIPO = "gestionar_equipo";
  /// <summary>
  /// Rank tier names.
  /// </summary>
  public const string AMATEUR = "amateur";
  public const string PROMESA = "promesa";
  public const string PROFESIONAL = "profesional";
  public const string INTERNACIONAL = "internacional";
  public const string LEYENDA = "leyenda";
  /// <summary>
  /// Value is plural while the constant name is singular.
  /// </summary>
  public const string HEROE = "heroes";
  public const string RECOMPENSA_RANK = "recompensa_rank";
  /// <summary>
  /// This key differs from partidos_finalizados only by the no_ prefix. The two are separate
  /// entries, and the same pattern holds for no_partidos_pendientes.
  /// </summary>
  public const string NO_PARTIDOS_FINALIZADOS = "no_partidos_finalizados";
  /// <summary>
  /// The three online notification keys all begin with notificacion_. They are separate from the
  /// daily reward and energy notification keys above.
  /// </summary>
  public const string NOTIFICACION_NUEVO_PARTIDO = "notificacion_nuevo_partido";
  public const string NOTIFICACION_TU_TURNO = "notificacion_tu_turno";
  public const string NOTIFICACION_TURNO_FINALIZADO = "notificacion_turno_finalizado";
  /// <summary>
  /// The value jugar is a third play key, besides Play and play. Each of the three needs its own
  /// entry.
  /// </summary>
  public const string JUGAR = "jugar";
  public const string PARTIDO = "partido";
  public const string IDA = "ida";
  public const string VUELTA = "vuelta";
  public const string FINALIZADO = "finalizado";
  public const string VER_RESULTADO = "ver_resultado";
  public const string CHECK_INTERNET = "check_internet";
  public const string NO_PARTIDOS_PENDIENTES = "no_partidos_pendientes";
  /// <summary>
  /// esperando_rival, buscando_partida and buscando_rival are three separate waiting messages, and
  /// esperando_turno below is a fourth.
  /// </summary>
  public const string ESPERANDO_RIVAL = "esperando_rival";
  public const string PARTIDO_ENCONTRADO = "partido_encontrado";
  public const string BUSCANDO_PARTIDA = "buscando_partida";
  public const string ESPERANDO_TURNO = "esperando_turno";
  public const string BUSCANDO_RIVAL = "buscando_rival";
  public const string POSICION_RANKING = "posicion_ranking";
  public const string TODOS = "todos";
}
