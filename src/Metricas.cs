/*
 * Collects per-mission gameplay counters in static fields and reports them three ways: as
 * analytics events through FlurryAndroid, as semicolon-separated rows appended to a local text log
 * when DeadHunter.REGISTRY_METRICAS_LOCALLY is set, and as a persistent key/value statistics file
 * held in Datos. The played_* fields are read by the send and add methods, and resetall zeroes
 * most of them between missions. checkpath sets filepath, the folder both files live in. The
 * statistics methods call it when filepath is still empty, but the local-log methods do not, so it
 * must run before them.
 */
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using System.Linq;
using System.IO;
using System;

/// <summary>
/// All members are static, so there is one shared set of counters and one statistics dictionary per
/// process, whatever number of components exist.
/// </summary>
public class Metricas : UnityEngine.MonoBehaviour {

    /// <summary>
    /// In-memory statistics keyed by name, with every value stored as a decimal integer string;
    /// estadisticas_load_from_file replaces it, and estadisticas_saveInt and
    /// estadisticas_saveIntIncremental change it only in memory until estadisticas_save_to_file
    /// writes it out.
    /// </summary>
    public static Dictionary<string,string> Datos = new Dictionary<string,string> ();
    /// <summary>
    /// Set to true only after estadisticas_load_from_file has read an existing file; it stays false
    /// when the file is missing.
    /// </summary>
    public static bool estadisticas_fileloaded = false;

    /// <summary>
    /// Counters for the mission being played; region, type and mission number also form the mission
    /// id sent to analytics.
    /// </summary>
    public static int played_region;
    public static int played_type_mission;
    public static int played_mission_number;
    public static int played_mission_completada;
    public static float played_tiempo_inicial;
    public static float played_tiempo_final;
    /// <summary>
    /// Float seconds or other float units as set by callers; written straight into the log row and
    /// the analytics call without rounding.
    /// </summary>
    public static float played_tiempousado;
    public static int played_arma_primaria_usada;
    public static int played_arma_secundaria_usada;
    public static int played_balas_primarias_gastadas;
    public static int played_balas_secundarias_gastadas;
    public static int played_disparos_alcanzados_primaria;
    public static int played_disparos_alcanzados_secundaria;
    public static int played_zombies_matados_primaria;
    public static int played_zombies_matados_secundaria;
    public static int played_monedas_ganadas;
    public static int played_headshots_primaria;
    public static int played_headshots_secundaria;
    public static float played_potencia_arma_primaria;
    public static float played_potencia_recomendada;
    public static float played_estabilidad_arma_primaria;
    public static float played_estabilidad_recomendada;
    public static float played_zoom_arma_primaria;
    public static float played_zoom_recomendada;
    public static float played_capacidad_arma_primaria;
    public static float played_capacidad_recomendada;
    public static int played_spankys_consumidos;
    public static int played_bulletshollows_consumidos;
    public static int played_dogs_consumidos;
    public static int played_radar_consumidos;
    public static int played_secretbox_encontrados;
    public static int played_secretbox_abierto;
    public static int played_secretbox_contenido;
    public static int played_secretbox_tipo;

    /// <summary>
    /// Folder prefix with a trailing slash, so file names are appended directly; empty until
    /// checkpath runs.
    /// </summary>
    public static string filepath = string.Empty;
    /// <summary>
    /// Local gameplay log, rewritten in full on each add_* call.
    /// </summary>
    public static string myfilename = "metricas.txt";
    /// <summary>
    /// Statistics file in the "key;value=" format read by estadisticas_load_from_file.
    /// </summary>
    public static string estadisticas_filename = "estadisticas.txt";

    /// <summary>
    /// Guard so flurry_start_session opens the analytics session only once per process.
    /// </summary>
    public static bool flurry_session_initiated = false;

    /// <summary>
    /// Chooses the writable folder for both files: the platform's persistent data folder on iOS and
    /// Android, otherwise a DataPlayer folder beside the application data folder.
    /// </summary>
    public static void checkpath() {
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android) {
            filepath = UnityEngine.Application.persistentDataPath + "/";
        } else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor) {
            // Editor and every other non-mobile platform get the same path, one level above
            // dataPath.
            filepath = UnityEngine.Application.dataPath + "/../DataPlayer/";
        } else {
            filepath = UnityEngine.Application.dataPath + "/../DataPlayer/";
        }
    }

    /// <summary>
    /// Zeroes the per-mission counters before a new mission; played_tiempo_inicial and
    /// played_tiempo_final are left as they are.
    /// </summary>
    public static void resetall() {
        played_region=0;
        played_type_mission = 0;
        played_mission_number=0;
        played_mission_completada=0;

        played_tiempousado=0.0f;
        played_arma_primaria_usada=0;
        played_arma_secundaria_usada=0;
        played_balas_primarias_gastadas=0;
        played_balas_secundarias_gastadas=0;
        played_zombies_matados_primaria=0;
        played_zombies_matados_secundaria=0;
        played_disparos_alcanzados_primaria=0;
        played_disparos_alcanzados_secundaria=0;
        played_monedas_ganadas=0;
        played_headshots_primaria=0;
        played_headshots_secundaria=0;

        played_potencia_arma_primaria = 0.0f;
        played_potencia_recomendada = 0.0f;
        played_estabilidad_arma_primaria= 0.0f;
        played_estabilidad_recomendada = 0.0f;
        played_zoom_arma_primaria = 0.0f;
        played_zoom_recomendada = 0.0f;
        played_capacidad_arma_primaria = 0.0f;
        played_capacidad_recomendada = 0.0f;

        played_spankys_consumidos=0;
        played_bulletshollows_consumidos=0;
        played_secretbox_encontrados = 0;
        played_secretbox_abierto = 0;
        played_secretbox_contenido = 0;
        played_secretbox_tipo = 0;
        played_dogs_consumidos = 0;
        played_radar_consumidos = 0;

    }

    // Use this for initialization
    void Start () {
    }
	
    static int CountLinesInFile(string f)
    {
        int count = 0;
        using (StringReader r = new StringReader (f)) {
            string line;
            while ((line = r.ReadLine()) != null) {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Sends the end-of-mission event through flurry_logJugada, using the current played_* values
    /// as its arguments.
    /// </summary>
    public static void sendMissionToFlurry()
    {
        // Mission type 3 sends nothing here.
        if (Metricas.played_type_mission == 3) {
            return;
        }

        // Two-digit padding keeps ids sortable: mission 7 becomes "07", mission 12 stays "12".
        string missionnumber = (Metricas.played_mission_number) + string.Empty;
        if (Metricas.played_mission_number < 10) {
            missionnumber = "0" + Metricas.played_mission_number; //1 -> 01
        }
        // Region 2, type 1, mission 7 gives "mission.2.1.07".
        string missionid = "mission." + Metricas.played_region + "." + Metricas.played_type_mission + "." + missionnumber;
        Metricas.flurry_logJugada (missionid,
                                   Metricas.played_mission_completada,
                                   Metricas.played_tiempousado,
                                   Metricas.played_arma_primaria_usada,
                                   Metricas.played_arma_secundaria_usada,
                                   Metricas.played_potencia_arma_primaria,
                                   Metricas.played_potencia_recomendada,
                                   Metricas.played_dogs_consumidos,
                                   Metricas.played_radar_consumidos);
    }

    /// <summary>
    /// Sends the mission-start event with the same id scheme as sendMissionToFlurry, so start and
    /// end events can be matched by id.
    /// </summary>
    public static void sendInitialMissionToFlurry()
    {
        if (Metricas.played_type_mission == 3) { //no mandar nada de survival
            return;
        }
        string missionnumber = (Metricas.played_mission_number) + string.Empty;
        if (Metricas.played_mission_number < 10) {
            missionnumber = "0" +Metricas.played_mission_number; //1 -> 01
        }
        string missionid = "mission." + Metricas.played_region + "." + Metricas.played_type_mission + "." + missionnumber;
        Metricas.flurry_logInicioJugada (missionid,
                                         Metricas.played_arma_primaria_usada,
                                         Metricas.played_arma_secundaria_usada,
                                         Metricas.played_potencia_arma_primaria,
                                         Metricas.played_potencia_recomendada);
    }


    /// <summary>
    /// Appends one row of all 30 logged counters to the local log, writing a header row first when
    /// the file did not exist yet.
    /// </summary>
    public static void add_datos_to_file() {

        // Local logging is opt-in; with the flag off nothing is read or written.
        if (!DeadHunter.REGISTRY_METRICAS_LOCALLY) {
            return;
        }

        string missionid = "mission." +Metricas.played_region + "." + Metricas.played_type_mission + "." + Metricas.played_mission_number;

        string datosactuales = null;
        // The existence check must happen before the StreamWriter below creates the file, or the
        // header would never be written.
        bool archivoexistia = System.IO.File.Exists (Metricas.filepath + Metricas.myfilename);
        // Reads the whole current log into memory; a missing file is logged and leaves
        // datosactuales null.
        try
        {
            StreamReader SaveRead = new StreamReader(Metricas.filepath + Metricas.myfilename);
            datosactuales = SaveRead.ReadToEnd();
            SaveRead.Close();

        }
        catch (Exception ex){
            UnityEngine.Debug.Log("Archivo inicial no existe");
        }

        // Opening the writer truncates or creates the file, which is why the old content was read
        // first and is written back below.
        StreamWriter togamemetricas = new StreamWriter(Metricas.filepath + Metricas.myfilename);

        // Thirty fields in the same order as the header; dog and radar counts are not part of this
        // row, and floats use the current culture's number format.
        string newdatas = Metricas.played_region + ";" +
                          Metricas.played_type_mission + ";" +
                          Metricas.played_mission_number + ";" +
                          Metricas.played_mission_completada + ";" +
                          Metricas.played_tiempousado + ";" +
                          Metricas.played_arma_primaria_usada + ";" +
                          Metricas.played_arma_secundaria_usada + ";" +
                          Metricas.played_balas_primarias_gastadas + ";" +
                          Metricas.played_balas_secundarias_gastadas + ";" +
                          Metricas.played_disparos_alcanzados_primaria + ";" +
                          Metricas.played_disparos_alcanzados_secundaria + ";" +
                          Metricas.played_zombies_matados_primaria + ";" +
                          Metricas.played_zombies_matados_secundaria + ";" +
                          Metricas.played_monedas_ganadas + ";" +
                          Metricas.played_headshots_primaria + ";" +
                          Metricas.played_headshots_secundaria + ";"+
                          Metricas.played_potencia_arma_primaria + ";" +
                          Metricas.played_potencia_recomendada + ";" +
                          Metricas.played_estabilidad_arma_primaria + ";" +
                          Metricas.played_estabilidad_recomendada + ";" +
                          Metricas.played_zoom_arma_primaria + ";" +
                          Metricas.played_zoom_recomendada + ";" +
                          Metricas.played_capacidad_arma_primaria + ";" +
                          Metricas.played_capacidad_recomendada + ";" +
                          Metricas.played_spankys_consumidos + ";" +
                          Metricas.played_bulletshollows_consumidos + ";" +
                          Metricas.played_secretbox_encontrados + ";" +
                          Metricas.played_secretbox_abierto + ";" +
                          Metricas.played_secretbox_contenido + ";" +
                          Metricas.played_secretbox_tipo;

        // Restores the previous content; a null string writes nothing, so a new file starts empty.
        togamemetricas.Write(datosactuales);
        // An existing but empty file gets no header, because only existence is checked.
        if (!archivoexistia) {

            string cabecera = "region;type_mission;mission_number;mission_completada;tiempousado;arma_primaria_usada;arma_secundaria_usada;balas_primarias_gastadas;balas_secundarias_gastadas;disparos_alcanzados_primaria;disparos_alcanzados_secundaria;zombies_matados_primaria;zombies_matados_secundaria;monedas_ganadas;headshots_primaria;headshots_secundaria;potencia_arma_primaria;potencia_recomendada;estabilidad_arma_primaria;estabilidad_recomendada;zoom_arma_primaria;zoom_recomendada;capacidad_arma_primaria;capacidad_recomendada;spankys_consumidos;bulletshollows_consumidos;secretboxs_encontrados;secretbox_abierto;secretbox_contenido;secretbox_tipo";

            togamemetricas.WriteLine(cabecera);
        }
        // The new row always goes last, after the old content and any header.
        togamemetricas.WriteLine(newdatas);
        togamemetricas.Close();

        UnityEngine.Debug.Log("linea a??adida a: " + Metricas.myfilename);
    }

    /// <summary>
    /// Adds a weapon-upgrade line to the local log using the same read, truncate and rewrite cycle
    /// as add_datos_to_file, without a header.
    /// </summary>
    public static void add_mejora_to_file(string arma_name, string arma_mejora, int mejora_level, int mejora_coste)
    {
        if (!DeadHunter.REGISTRY_METRICAS_LOCALLY) {
            return;
        }
        
        string datosactuales = null;
        try
        {
            StreamReader SaveRead = new StreamReader(Metricas.filepath + Metricas.myfilename);
            datosactuales = SaveRead.ReadToEnd();
            SaveRead.Close();
        }
        catch (Exception ex){
            UnityEngine.Debug.Log("Archivo inicial no existe");            
        }

        StreamWriter togamemetricas = new StreamWriter(Metricas.filepath + Metricas.myfilename);

        // For example weapon "A", upgrade "zoom", level 3, cost 500 gives
        // "arma;A;mejora;zoom;nivel;3;coste;500".
        string newdatas = "arma;" + arma_name + ";mejora;" + arma_mejora + ";nivel;" + mejora_level + ";coste;" + mejora_coste;

        togamemetricas.Write(datosactuales);
        
        togamemetricas.WriteLine(newdatas);
        togamemetricas.Close();

        UnityEngine.Debug.Log("linea mejora a??adida a: " + Metricas.myfilename);
    }

    /// <summary>
    /// Adds a fixed marker line to the local log, with the same read and rewrite cycle as the other
    /// add_* methods.
    /// </summary>
    public static void add_refill_energy_to_file() {
        if (!DeadHunter.REGISTRY_METRICAS_LOCALLY) {
            return;
        }
        
        string datosactuales = null;
        try
        {
            StreamReader SaveRead = new StreamReader(Metricas.filepath + Metricas.myfilename);
            datosactuales = SaveRead.ReadToEnd();
            SaveRead.Close();
        }
        catch (Exception ex){
            UnityEngine.Debug.Log("Archivo inicial no existe");            
        }

        StreamWriter togamemetricas = new StreamWriter(Metricas.filepath + Metricas.myfilename);

        string newdatas = "FULL REFILL ENERGY";

        togamemetricas.Write(datosactuales);
        
        togamemetricas.WriteLine(newdatas);
        togamemetricas.Close();

        UnityEngine.Debug.Log("linea refill energy a??adida a: " + Metricas.myfilename);
    }

    /// <summary>
    /// Adds a weapon-purchase line to the local log, in the form "arma_comprada;name;coste;cost".
    /// </summary>
    public static void add_compra_arma_to_file(string arma_name, int arma_coste)
    {
        if (!DeadHunter.REGISTRY_METRICAS_LOCALLY) {
            return;
        }
        
        string datosactuales = null;
        try
        {
            StreamReader SaveRead = new StreamReader(Metricas.filepath + Metricas.myfilename);
            datosactuales = SaveRead.ReadToEnd();
            SaveRead.Close();
        }
        catch (Exception ex){
            UnityEngine.Debug.Log("Archivo inicial no existe");            
        }

        StreamWriter togamemetricas = new StreamWriter(Metricas.filepath + Metricas.myfilename);

        string newdatas = "arma_comprada;" + arma_name + ";coste;" + arma_coste;

        togamemetricas.Write(datosactuales);
        
        togamemetricas.WriteLine(newdatas);
        togamemetricas.Close();

        UnityEngine.Debug.Log("linea arma comprada a??adida a: " + Metricas.myfilename);
    }

    /// <summary>
    /// Starts the analytics session once; later calls do nothing while flurry_session_initiated
    /// stays true.
    /// </summary>
    public static void flurry_start_session() {

        if (! Metricas.flurry_session_initiated) {
            FlurryAndroid.onStartSession (DeadHunter.flurry_app, false, false);
            // The device's unique identifier is used as the analytics user id.
            FlurryAndroid.setUserID (UnityEngine.SystemInfo.deviceUniqueIdentifier);

            // Set only after both calls return, so an exception in either leaves the session
            // eligible for another attempt.
            Metricas.flurry_session_initiated = true;
        }
        
    }
    
    /// <summary>
    /// Thin pass-through; isTimed is handed on, and flurry_endTimedEvent with the same name is the
    /// matching call.
    /// </summary>
    public static void flurry_logEvent(string evento, bool isTimed) {
        FlurryAndroid.logEvent (evento, isTimed);
    }
    
    /// <summary>
    /// Logs a mission-start event whose parameters combine the chosen weapons with the stored
    /// inventory counts read through SaveLoadData, not the per-mission counters.
    /// </summary>
    public static void flurry_logInicioJugada(string mission_id, int id_armaprimaria, int id_arma_secundaria, float potencia_arma_primaria, float potencia_recomendada) {
        
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("mision", mission_id);
        // State 0 maps to "comienza", so every start event carries the same completion value.
        parameters.Add("completado", nivel_completado_to_string(0));
        parameters.Add("arma_primaria", Weapon.arma_name[id_armaprimaria]);
        
        // Difficulty is the weapon's power minus the recommended power: 30 against 25 sends "5",
        // and a negative value means the weapon is below the recommendation.
        float potencia = potencia_arma_primaria - potencia_recomendada;
        
        parameters.Add("dificultad", potencia.ToString());
        parameters.Add("arma_secundaria", Weapon.arma_name[id_arma_secundaria]);
        parameters.Add("spankys", SaveLoadData.loadInt("spankys", 0).ToString());
        parameters.Add("hollowbullets", SaveLoadData.loadInt("bullets_hollow", 0).ToString());
        parameters.Add("dogs", SaveLoadData.loadInt("dogs_received", 0).ToString());
        parameters.Add("radarcells", SaveLoadData.loadInt("radarcells", 0).ToString());
        
        // Stored flag 1 sends "Yes"; any other value, including the default 0, sends "No".
        int usuarioPago = SaveLoadData.loadInt("usuarioPago", 0);
        
        if (usuarioPago==1) {
            parameters.Add("usuarioPago", "Yes");
        } else {
            parameters.Add("usuarioPago", "No");
        }
        
        // The event name is fixed to the start state, "mision.comienza".
        string evento = "mision." + nivel_completado_to_string(0);
        FlurryAndroid.logEvent (evento, parameters, false);
    }

    /// <summary>
    /// Logs the end of a mission under several event names that all share one parameter set, so
    /// each event can be filtered on its own.
    /// </summary>
    public static void flurry_logJugada(string mission_id, int nivel_completado, float tiempo_usado, int id_armaprimaria, int id_arma_secundaria, float potencia_arma_primaria, float potencia_recomendada, int dogsusados, int radarusados) {
        
        int secretboxstatus = 0; //no se ve si no llegado hasta la secret box
        if (played_secretbox_encontrados > 0) {
            if (played_secretbox_abierto > 0) {
                secretboxstatus = 1;
            }else{
                secretboxstatus = 2;
            }
        }

        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("mision", mission_id);
        parameters.Add("completado", nivel_completado_to_string(nivel_completado));
        // PlayerPrefs.GetInt returns 0 when "sesiones" has never been stored.
        parameters.Add("sesiones", UnityEngine.PlayerPrefs.GetInt("sesiones").ToString());
        parameters.Add("arma_primaria", Weapon.arma_name[id_armaprimaria]);
        
        // Same difference as in flurry_logInicioJugada: primary power minus recommended power.
        float potencia = potencia_arma_primaria - potencia_recomendada;
        
        parameters.Add("dificultad", potencia.ToString());
        // Spanky and hollow-bullet counts come from the static counters, while dog and radar
        // counts come from the arguments.
        parameters.Add("spankys_usados", played_spankys_consumidos.ToString());
        parameters.Add("hollowbullets_usados", played_bulletshollows_consumidos.ToString());
        parameters.Add("dogs_usados", dogsusados.ToString());
        parameters.Add("radar_usados", radarusados.ToString());
        
        int usuarioPago = SaveLoadData.loadInt("usuarioPago", 0);
        
        if (usuarioPago==1) {
            parameters.Add("usuarioPago", "Yes");
        } else {
            parameters.Add("usuarioPago", "No");
        }

        // First event is named after the mission id itself, e.g. "mission.2.1.07".
        FlurryAndroid.logEvent (mission_id, parameters, false);
        
        // Second event is named after the outcome: state 1 gives "mision.completado_con_exito"; an
        // unmapped state gives "mision." with an empty suffix.
        string evento = "mision." +nivel_completado_to_string(nivel_completado);
        FlurryAndroid.logEvent (evento, parameters, false);

        // Each consumable used at least once triggers an extra event with the same parameters.
        if (played_spankys_consumidos > 0) {
            FlurryAndroid.logEvent ("spankys_usados", parameters, false);
        }

        if (played_bulletshollows_consumidos > 0) {
            FlurryAndroid.logEvent ("hollowbullets_usados", parameters, false);
        }

        if (dogsusados > 0) {
            FlurryAndroid.logEvent ("dogs_usados", parameters, false);
        }

        if (radarusados > 0) { //si solo uso radar nos interesa saber si encontro o no las cajas
            FlurryAndroid.logEvent ("radar_usados", parameters, false);
        }

        // Reads the current secondary weapon id from Weapon, not the id_arma_secundaria argument,
        // and fires only when that id is 5 and at least one secondary hit was counted.
        if (played_disparos_alcanzados_secundaria > 0 && Weapon.id_arma_secundaria == 5) {
            FlurryAndroid.logEvent ("bazooka_usado", parameters, false);
        }
    }

    /// <summary>
    /// Logs a scene event named by the caller, describing the last mission played together with
    /// current inventory and energy.
    /// </summary>
    public static void flurry_logScene(string scenename) {
        
        // The parts are joined with no separator: map 1, type 2, mission 3 gives "123", unlike the
        // dotted ids used by the mission events.
        string mission_id = LoadMission.last_map_played + string.Empty + LoadMission.last_type_mission_played + string.Empty + LoadMission.last_number_mission_played;
        
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("mision", mission_id);
        parameters.Add("completado", nivel_completado_to_string(LoadMission.last_mission_completado_played));
        parameters.Add("arma_primaria", Weapon.arma_name[Weapon.id_arma_primaria]);
        parameters.Add("sesiones", UnityEngine.PlayerPrefs.GetInt("sesiones").ToString());
        parameters.Add("spankys", SaveLoadData.loadInt("spankys", 0).ToString());
        parameters.Add("hollowbullets", SaveLoadData.loadInt("bullets_hollow", 0).ToString());
        parameters.Add("dogs", SaveLoadData.loadInt("dogs_received", 0).ToString());
        parameters.Add("radar", SaveLoadData.loadInt("radarcells", 0).ToString());
        // Energy is read from EncryptedPlayerPrefs rather than SaveLoadData.
        parameters.Add("energia", EncryptedPlayerPrefs.GetInt("actual_hearts").ToString());
        
        int usuarioPago = SaveLoadData.loadInt("usuarioPago", 0);
        
        if (usuarioPago==1) {
            parameters.Add("usuarioPago", "Yes");
        } else {
            parameters.Add("usuarioPago", "No");
        }
        FlurryAndroid.logEvent(scenename, parameters, false);
    }

    /// <summary>
    /// Logs a region-completed event carrying, for each of three mission types, the last unlocked
    /// day stored for that region.
    /// </summary>
    public static void flurry_logRegionCompletada(string region) {
        
        int last_diary_day_unblocked = SaveLoadData.loadInt("last_diary_day_unblocked_" + region, 0);
        int last_special_day_unblocked = SaveLoadData.loadInt("last_special_day_unblocked_" + region, 0);
        int last_daily_day_unblocked = SaveLoadData.loadInt("last_daily_day_unblocked_" + region, 0);
        
        // With region "2" and stored day 5 this gives "2.1.5"; a missing key gives day 0.
        string campaign_notif_id = region + "." + "1" + "." + last_diary_day_unblocked;
        string special_notif_id = region + "." + "3" + "." + last_special_day_unblocked;
        string daily_notif_id = region + "." + "4" + "." + last_daily_day_unblocked;
        
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("last_campaign_mission", campaign_notif_id);
        parameters.Add("last_wherearezombie_mission", special_notif_id);
        parameters.Add("last_weapondaily_mission", daily_notif_id);
        parameters.Add("arma_primaria", Weapon.arma_name[Weapon.id_arma_primaria]);
        parameters.Add("arma_secundaria", Weapon.arma_name[Weapon.id_arma_secundaria]);
        parameters.Add("spankys", SaveLoadData.loadInt("spankys", 0).ToString());
        parameters.Add("hollowbullets", SaveLoadData.loadInt("bullets_hollow", 0).ToString());
        parameters.Add("radar", SaveLoadData.loadInt("radarcells", 0).ToString());
        parameters.Add("sesiones", UnityEngine.PlayerPrefs.GetInt("sesiones").ToString());
        
        int usuarioPago = SaveLoadData.loadInt("usuarioPago", 0);
        
        if (usuarioPago==1) {
            parameters.Add("usuarioPago", "Yes");
        } else {
            parameters.Add("usuarioPago", "No");
        }
        
        // For region "2" the event is "region_2_completada".
        string evento = "region_" + region + "_completada";
        FlurryAndroid.logEvent (evento, parameters, false);
    }

    /// <summary>
    /// Logs an in-app purchase under one fixed event name, with the product identifier as a
    /// parameter alongside current currency and energy.
    /// </summary>
    public static void flurry_logCompraTienda(string identificador) {
        
        string mission_id = LoadMission.last_map_played + string.Empty + LoadMission.last_type_mission_played + string.Empty + LoadMission.last_number_mission_played;
        
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("identificador", identificador);
        parameters.Add("mision", mission_id);
        parameters.Add("sesiones", UnityEngine.PlayerPrefs.GetInt("sesiones").ToString());
        parameters.Add("arma_primaria", Weapon.arma_name[Weapon.id_arma_primaria]);
        parameters.Add("gold", SaveLoadData.loadInt("gold", 0).ToString());
        parameters.Add("billetes", SaveLoadData.loadInt("money", 0).ToString());
        parameters.Add("energia", EncryptedPlayerPrefs.GetInt("actual_hearts").ToString());
        parameters.Add("radar", SaveLoadData.loadInt("radarcells", 0).ToString());
        
        int usuarioPago = SaveLoadData.loadInt("usuarioPago", 0);
        
        if (usuarioPago==1) {
            parameters.Add("usuarioPago", "Yes");
        } else {
            parameters.Add("usuarioPago", "No");
        }
        FlurryAndroid.logEvent("compraIAP", parameters, false);
    }

    /// <summary>
    /// Logs an energy refill bought with gold, with the Facebook login state added as "FB".
    /// </summary>
    public static void flurry_logRefillEnergy() {
        
        string mission_id = LoadMission.last_map_played + string.Empty + LoadMission.last_type_mission_played + string.Empty + LoadMission.last_number_mission_played;
        
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("mision", mission_id);
        parameters.Add("completado", nivel_completado_to_string(LoadMission.last_mission_completado_played));
        parameters.Add("arma_primaria", Weapon.arma_name[Weapon.id_arma_primaria]);
        parameters.Add("sesiones", UnityEngine.PlayerPrefs.GetInt("sesiones").ToString());
        parameters.Add("gold", SaveLoadData.loadInt("gold", 0).ToString());
        parameters.Add("billetes", SaveLoadData.loadInt("money", 0).ToString());
        parameters.Add("energia", EncryptedPlayerPrefs.GetInt("actual_hearts").ToString());

        // Only a stored value of exactly 1 counts as logged in; anything else sends "false".
        string FBenabled="false";
        if (UnityEngine.PlayerPrefs.GetInt("fblogged")==1)
            FBenabled="true";
        
        parameters.Add("FB", FBenabled);

        
        int usuarioPago = SaveLoadData.loadInt("usuarioPago", 0);
        
        if (usuarioPago==1) {
            parameters.Add("usuarioPago", "Yes");
        } else {
            parameters.Add("usuarioPago", "No");
        }
        FlurryAndroid.logEvent("EnergiaRecargaConOro", parameters, false);
    }


    /// <summary>
    /// Logs a weapon purchase twice, once under a shared name and once under a name carrying the
    /// weapon.
    /// </summary>
    public static void flurry_logCompraArma(string arma_comprada) {
        
        string mission_id = LoadMission.last_map_played + string.Empty + LoadMission.last_type_mission_played + string.Empty + LoadMission.last_number_mission_played;
        
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("arma_comprada", arma_comprada);
        parameters.Add("mision", mission_id);
        parameters.Add("sesiones", UnityEngine.PlayerPrefs.GetInt("sesiones").ToString());
        parameters.Add("arma_primaria", Weapon.arma_name[Weapon.id_arma_primaria]);
        parameters.Add("gold", SaveLoadData.loadInt("gold", 0).ToString());
        parameters.Add("billetes", SaveLoadData.loadInt("money", 0).ToString());
        
        string FBenabled="false";
        if (UnityEngine.PlayerPrefs.GetInt("fblogged")==1)
            FBenabled="true";
        
        parameters.Add("FB", FBenabled);
        
        
        int usuarioPago = SaveLoadData.loadInt("usuarioPago", 0);
        
        if (usuarioPago==1) {
            parameters.Add("usuarioPago", "Yes");
        } else {
            parameters.Add("usuarioPago", "No");
        }
        FlurryAndroid.logEvent("ArmaComprada", parameters, false);
        // Buying weapon "X" also logs "ArmaComprada_X", so purchases can be counted per weapon
        // from event names alone.
        FlurryAndroid.logEvent("ArmaComprada_" + arma_comprada, parameters, false); //insertado para ver cuales son las armas mas compradas
    }

    /// <summary>
    /// Logs a weapon upgrade; the values arrive already as strings and are passed through
    /// unchanged.
    /// </summary>
    public static void flurry_logMejoraArma(string arma_comprada, string mejora, string nivel) {
        
        string mission_id = LoadMission.last_map_played + string.Empty + LoadMission.last_type_mission_played + string.Empty + LoadMission.last_number_mission_played;
        
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("arma_mejorar", arma_comprada);
        parameters.Add("mejora", mejora);
        parameters.Add("nivel", nivel);
        parameters.Add("mision", mission_id);
        parameters.Add("completado", nivel_completado_to_string(LoadMission.last_mission_completado_played));
        parameters.Add("gold", SaveLoadData.loadInt("gold", 0).ToString());
        parameters.Add("billetes", SaveLoadData.loadInt("money", 0).ToString());
        
        string FBenabled="false";
        if (UnityEngine.PlayerPrefs.GetInt("fblogged")==1)
            FBenabled="true";
        
        parameters.Add("FB", FBenabled);
        
        int usuarioPago = SaveLoadData.loadInt("usuarioPago", 0);
        
        if (usuarioPago==1) {
            parameters.Add("usuarioPago", "Yes");
        } else {
            parameters.Add("usuarioPago", "No");
        }
        FlurryAndroid.logEvent("ArmaMejorar", parameters, false);
    }

    /// <summary>
    /// Same parameters as flurry_logMejoraArma plus the gold spent, under its own event name.
    /// </summary>
    public static void flurry_logMejoraArmaNow(string arma_comprada, string mejora, string nivel, string orogastado) {
        
        string mission_id = LoadMission.last_map_played + string.Empty + LoadMission.last_type_mission_played + string.Empty + LoadMission.last_number_mission_played;
        
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("arma_mejorar", arma_comprada);
        parameters.Add("mejora", mejora);
        parameters.Add("nivel", nivel);
        parameters.Add("orogastado", orogastado);
        parameters.Add("mision", mission_id);
        parameters.Add("completado", nivel_completado_to_string(LoadMission.last_mission_completado_played));
        parameters.Add("gold", SaveLoadData.loadInt("gold", 0).ToString());
        parameters.Add("billetes", SaveLoadData.loadInt("money", 0).ToString());
        
        string FBenabled="false";
        if (UnityEngine.PlayerPrefs.GetInt("fblogged")==1)
            FBenabled="true";
        
        parameters.Add("FB", FBenabled);
        
        int usuarioPago = SaveLoadData.loadInt("usuarioPago", 0);
        
        if (usuarioPago==1) {
            parameters.Add("usuarioPago", "Yes");
        } else {
            parameters.Add("usuarioPago", "No");
        }
        FlurryAndroid.logEvent("ArmaMejoradaConOro", parameters, false);
    }

    /// <summary>
    /// Closes a timed event opened by flurry_logEvent with isTimed true and the same name.
    /// </summary>
    public static void flurry_endTimedEvent(string evento) {
        FlurryAndroid.endTimedEvent (evento);
    }


    #region "ESTADISTICAS"

    /// <summary>
    /// Maps a mission outcome code 0 to 4 to the label used in parameters and event names.
    /// </summary>
    public static string nivel_completado_to_string(int idestado)
    {
        string ret = string.Empty;
        switch(idestado) {
        case 0:
            ret = "comienza";
            break;
        case 1:
            ret = "completado_con_exito";
            break;
        case 2:
            ret = "humano_disparado";
            break;
        case 3:
            ret = "humano_mordidos";
            break;
        case 4:
            ret = "sale_sin_completar";
            break;
        }
        return ret;
    }

    /// <summary>
    /// Replaces Datos with the contents of the statistics file; when the file is missing it returns
    /// early and leaves Datos and estadisticas_fileloaded unchanged.
    /// </summary>
    public static void estadisticas_load_from_file()
    {
        // Lazily sets filepath on first use.
        if (Metricas.filepath == string.Empty) {
            checkpath ();
        }
        string miarchivo = Metricas.filepath + estadisticas_filename;
        if (File.Exists (miarchivo) == false)
            return;

        StreamReader SaveRead = new StreamReader(miarchivo);

        int count = 0;
        // The old dictionary is discarded only once the file is known to exist.
        Metricas.Datos = new Dictionary<string,string> ();

        string datasfile = SaveRead.ReadToEnd();
        if (datasfile.Length > 0) {
            // Pairs are separated by '=' and key from value by ';': "zombies_killed;5=coins;3="
            // splits into "zombies_killed;5", "coins;3" and a trailing empty string.
            string[] datalines = datasfile.Split ('=');

            foreach (string el in datalines) {
                string[] elquery = el.Split (';');
                // Entries without exactly one ';', such as the trailing empty piece, are skipped,
                // so keys and values must not contain ';' or '='.
                if (elquery.Length == 2) {
                    // Dictionary.Add throws ArgumentException if a key appears twice in the file;
                    // files written by estadisticas_save_to_file have unique keys.
                    Metricas.Datos.Add (elquery [0], elquery [1]);
                }
            }
        }

        SaveRead.Close ();

        // Marked as loaded only after a file was actually read.
        Metricas.estadisticas_fileloaded = true;
        UnityEngine.Debug.Log ("Estadisticas Load from file");
    }

    /// <summary>
    /// Replaces all statistics with a single zombies_killed entry of 0 and writes it to disk at
    /// once.
    /// </summary>
    public static void estadisticas_resetall()
    {
        Metricas.Datos = new Dictionary<string,string> ();
        Metricas.Datos.Add ("zombies_killed", "0");
        Metricas.estadisticas_save_to_file ();
    }

    /// <summary>
    /// Writes every Datos entry as "key;value=" into one string and overwrites the statistics file
    /// with it.
    /// </summary>
    public static void estadisticas_save_to_file()
    {
        if (Metricas.filepath == string.Empty) {
            checkpath ();
        }
        string miarchivo = Metricas.filepath + estadisticas_filename;
        // The writer truncates the old file, so the file ends up holding exactly the current
        // dictionary.
        StreamWriter estadistica_write = new StreamWriter (miarchivo);
        string texto = string.Empty;
        // Dictionary order is not part of the format; loading rebuilds entries by key.
        foreach (string elkey in Metricas.Datos.Keys) {
            string linea = (elkey + ";" + Datos[elkey]) + "=";
            texto = texto + linea;
        }
        UnityEngine.Debug.Log ("saveEstadisticas: " + miarchivo);
        estadistica_write.Write (texto);
        estadistica_write.Close ();
    }

    /// <summary>
    /// Checks the in-memory dictionary only; it does not load the file.
    /// </summary>
    public static bool estadisticas_exist(string key) {
        if (Datos.ContainsKey(key)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the stored value, or defaultvalue when the key is absent; checkpath here only
    /// prepares filepath and does not load the file.
    /// </summary>
    public static int estadisticas_loadInt (string key, int defaultvalue)
    {
        if (Metricas.filepath == string.Empty) {
            checkpath ();
        }
        if (Datos.ContainsKey (key)) {
            // int.Parse throws FormatException if the stored text is not an integer.
            return int.Parse (Metricas.Datos [key]);
        }
        return defaultvalue;
    }

    /// <summary>
    /// Sets or adds the value in memory only; estadisticas_save_to_file must run afterwards for it
    /// to persist.
    /// </summary>
    public static void estadisticas_saveInt (string key, int value)
    {
        if (Metricas.filepath == string.Empty) {
            checkpath ();
        }
        if (Datos.ContainsKey (key)) {
            Metricas.Datos [key] = value + string.Empty;
        } else {
            Datos.Add (key, string.Empty + value);
        }
    }

    /// <summary>
    /// Adds value to the stored number, or stores value itself for a new key: 5 stored plus 3 gives
    /// "8". Like estadisticas_saveInt, it changes memory only.
    /// </summary>
    public static void estadisticas_saveIntIncremental (string key, int value)
    {
        if (Metricas.filepath == string.Empty) {
            checkpath ();
        }
        if (Datos.ContainsKey (key)) {
            // The sum can overflow int without an error in the default unchecked context.
            int ret = int.Parse (Metricas.Datos [key]);
            ret = ret + value;
            Metricas.Datos [key] = ret+ string.Empty;
        } else {
            Datos.Add (key, string.Empty + value);
        }
    }

    #endregion
}
