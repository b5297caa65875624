/*
 * Checks the Metricas statistics in three parts. Rows are appended to its metrics file under a
 * single header. Keyed counters are saved to a file and loaded back. Analytics events are sent to
 * FlurryAndroid with ids built from the played region, type and mission number.
 */
using System.IO;
using System.Linq;
using Xunit;

public class MetricasTests : GameTest {
	public MetricasTests() {
		Weapon.Load_armas();
		Metricas.estadisticas_load_from_file(); // as the menu does: it also sets the file path
	}

	[Fact]
	public void MissionRowsFollowOneHeaderAndTheOtherLinesAppend() {
		Metricas.played_region = 2;
		Metricas.played_type_mission = 1;
		Metricas.played_mission_number = 7;
		// Two mission rows follow, then one line each for an upgrade, a weapon purchase and an
		// energy refill; with the header, that makes six lines.
		Metricas.add_datos_to_file();
		Metricas.played_mission_number = 8;
		Metricas.add_datos_to_file();
		Metricas.add_mejora_to_file("rifle", "power", 2, 300);
		Metricas.add_compra_arma_to_file("rifle", 500);
		Metricas.add_refill_energy_to_file();

		string[] lines = File.ReadAllLines(Path.Combine(dataPath, Metricas.myfilename));
		Assert.Equal(1, lines.Count(l => l.StartsWith("region;type_mission;")));
		Assert.StartsWith("2;1;7;", lines[1]);
		Assert.StartsWith("2;1;8;", lines[2]);
		Assert.Equal("arma;rifle;mejora;power;nivel;2;coste;300", lines[3]);
		Assert.Equal("arma_comprada;rifle;coste;500", lines[4]);
		Assert.Equal(6, lines.Length);
	}

	[Fact]
	public void StatisticsSaveLoadAndIncrement() {
		Metricas.estadisticas_saveInt("zombies_killed", 5);
		Metricas.estadisticas_saveIntIncremental("zombies_killed", 3);
		Metricas.estadisticas_saveIntIncremental("dogs_usados", 1);
		Metricas.estadisticas_save_to_file();
		// Clearing Datos before loading shows that the values come from the file. 5 plus 3 gives
		// 8, an increment on a missing key starts from 0, and a missing key returns the given
		// default.
		Metricas.Datos.Clear();
		Metricas.estadisticas_load_from_file();
		Assert.True(Metricas.estadisticas_fileloaded);
		Assert.Equal(8, Metricas.estadisticas_loadInt("zombies_killed", 0));
		Assert.Equal(1, Metricas.estadisticas_loadInt("dogs_usados", 0));
		Assert.Equal(4, Metricas.estadisticas_loadInt("secret_box_opened", 4));
	}

	[Fact]
	public void AnalyticsEventsCarryTheMissionIdsTheCodeBuilds() {
		Metricas.flurry_start_session();
		Assert.Equal(DeadHunter.flurry_app, FlurryAndroid.apiKey);
		Metricas.played_region = 2;
		Metricas.played_type_mission = 1;
		Metricas.played_mission_number = 7;
		Metricas.played_arma_primaria_usada = Weapon.id_arma_primaria;
		Metricas.played_arma_secundaria_usada = Weapon.id_arma_secundaria;
		Metricas.played_spankys_consumidos = 1;
		Metricas.sendInitialMissionToFlurry();
		Metricas.sendMissionToFlurry();
		var names = FlurryAndroid.events.Select(e => e.name).ToList();
		// Region 2, type 1 and mission 7 give "mission.2.1.07", with the mission number padded to
		// two digits.
		Assert.Equal(new[] { "mision.comienza", "mission.2.1.07" }, names.Take(2));
		Assert.Contains("spankys_usados", names);
		Assert.Equal(Weapon.arma_name[Weapon.id_arma_primaria], FlurryAndroid.events[1].parameters["arma_primaria"]);

		FlurryAndroid.events.Clear();
		Metricas.played_type_mission = 3; // survival sends nothing
		Metricas.sendMissionToFlurry();
		Assert.Empty(FlurryAndroid.events);
	}
}
