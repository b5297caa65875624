/*
 * Drives map sharing and report uploads against a MapsServer started once per test class on a
 * loopback port, with HTTP_PROXY pointing the game's requests at it. Each test stages data through
 * ServerMaps' line builders or SendHTTPGIF's static fields, then runs the network coroutines with
 * Run, which steps the engine until the wrapped job is done. What the server stores lands under
 * the StandIn's temporary folder, so tests read that folder and the game's dataPath to see what
 * was uploaded, downloaded or logged.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

// The maps and logs servers' jobs, run through ServerMaps and SendHTTPGIF as coroutines in the frame loop,
// against the stand-in server on a free loopback port, reached as HTTP_PROXY.
public class NetworkTests : GameTest, IClassFixture<NetworkTests.StandIn> {
	/// <summary>
	/// Shared through IClassFixture: built before the first test and disposed after the last, so
	/// uploads from one test stay on the server for later tests.
	/// </summary>
	public sealed class StandIn : IDisposable {
		/// <summary>
		/// A new GUID per fixture gives each run its own server folder, which Dispose deletes
		/// recursively.
		/// </summary>
		public readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests", "server-" + Guid.NewGuid().ToString("N"));
		public readonly MapsServer server;
		public StandIn() {
			// Port 0 lets the server take a free port, read back through Port for the proxy
			// address.
			server = new MapsServer(0, folder);
			// Set for the whole process, so every request the game makes during these tests
			// reaches this server.
			Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + server.Port);
		}
		public void Dispose() { server.Dispose(); Directory.Delete(folder, true); }
	}

	readonly StandIn standIn;
	readonly ServerMaps host;

	public NetworkTests(StandIn standIn) {
		this.standIn = standIn;
		SaveMissions.checkpath();
		// Each test gets its own ServerMaps component, used here as the MonoBehaviour that hosts
		// Run's coroutines.
		host = new GameObject("net").AddComponent<ServerMaps>();
	}

	/// <summary>
	/// Bounded at 1000 turns of a 5 ms sleep plus one 0.5 s frame, about five seconds of wall time,
	/// so a stuck job fails the test instead of hanging; the sleep leaves the server time to answer
	/// between frames.
	/// </summary>
	void Run(IEnumerator job) {
		bool finished = false;
		host.StartCoroutine(Then(job, () => finished = true));
		for (int i = 0; !finished; i++) {
			Assert.True(i < 1000, "the job did not finish");
			Thread.Sleep(5);
			EngineHost.Frames(1, 0.5f);
		}
	}

	/// <summary>
	/// Yielding the inner IEnumerator runs it as a nested coroutine, so done fires only after the
	/// whole job has finished.
	/// </summary>
	static IEnumerator Then(IEnumerator job, Action done) { yield return job; done(); }

	static void SaveMission(string name, string description) {
		// Clearing the buffer first makes each saved mission hold only its header, one position
		// line and one zombie line.
		ServerMaps.reset_local_lines();
		ServerMaps.local_add_line_1("7", "3", description, name, 2, 1, 5, 1, "sunny", 1);
		ServerMaps.local_add_line_2(1.5f, new Vector3(0, 90, 0), 2);
		ServerMaps.local_add_line_zombie(1, 2, 3, 4, 5, 90, 1, 0, 2, 1, 1.5f, 2, 3, 1, 2, 3);
		ServerMaps.save_local_mission(name);
	}

	string Local(string folder, string name) { return Path.Combine(dataPath, folder, name + ".txt"); }

	[Fact]
	public void UploadedMissionIsListedWithItsFields() {
		SaveMission("bridge", "Old bridge");
		Run(ServerMaps.UploadLevel("bridge"));
		Run(ServerMaps.GetServerMaps());
		ServerMaps.mapainfo map = ServerMaps.server_maps.Find(m => m.path == "bridge");
		// Boxed arrays let one Assert.Equal compare four fields of mixed types.
		Assert.Equal(new object[] { "7", "3", "Old bridge", 2 }, new object[] { map.id, map.id_user, map.description, map.region });
	}

	[Fact]
	public void ListSkipsEntriesWithoutFiveFields() {
		SaveMission("commas", "north, south");
		SaveMission("plain", "plain");
		Run(ServerMaps.UploadLevel("commas"));
		Run(ServerMaps.UploadLevel("plain"));
		Run(ServerMaps.GetServerMaps());
		Assert.Contains(ServerMaps.server_maps, m => m.path == "plain");
		// The comma in the description adds a field to that entry, so the list drops it while the
		// plain one stays.
		Assert.DoesNotContain(ServerMaps.server_maps, m => m.description.Contains("north") || m.description.Contains("south"));
	}

	[Fact]
	public void DownloadWritesTheLevelOnceAndKeepsTheExistingFile() {
		SaveMission("tower", "Tower");
		Run(ServerMaps.UploadLevel("tower"));
		Run(ServerMaps.DownloadLevel("tower"));
		string downloaded = Local("myDownloadedScenes", "tower");
		Assert.Equal(File.ReadAllText(Local("myLocalScenes", "tower")), File.ReadAllText(downloaded));
		// Overwriting the downloaded copy shows that the second download leaves an existing file
		// alone.
		File.WriteAllText(downloaded, "mine");
		Run(ServerMaps.DownloadLevel("tower"));
		Assert.Equal("mine", File.ReadAllText(downloaded));
	}

	[Fact]
	public void DownloadWritesNothingForAClimbingNameOrAServerError() {
		// The server does hold this file, one folder up from its levels; the climbing name must
		// not bring it into dataPath.
		File.WriteAllText(Path.Combine(standIn.folder, "levels", "outside.txt"), "x");
		Run(ServerMaps.DownloadLevel("../outside"));
		Run(ServerMaps.DownloadLevel("missing"));
		Assert.False(File.Exists(Path.Combine(dataPath, "outside.txt")));
		Assert.False(File.Exists(Local("myDownloadedScenes", "missing")));
	}

	[Fact]
	public void ReportSendsThePlayersValuesAndTransactionsOnlyWhileNotSent() {
		SendHTTPGIF.idplayer = "p1"; SendHTTPGIF.email = "a@b.c"; SendHTTPGIF.gold = "10"; SendHTTPGIF.coins = "20";
		SendHTTPGIF.dinerogastado = "0"; SendHTTPGIF.lastmissionplayed = "3"; SendHTTPGIF.lastmissionunlocked = "4";
		SaveLoadData.saveInt("transactions", 2);
		SaveLoadData.saveString("transaction_1", "t1");
		SaveLoadData.saveString("transaction_2", "t2");
		string log = Path.Combine(standIn.folder, "1.bmp.log");
		// With sentFile already true the job sends nothing; only after clearing it does the report
		// go out.
		SendHTTPGIF.sentFile = true;
		Run(SendHTTPGIF.SendWWWData());
		Assert.False(File.Exists(log));
		SendHTTPGIF.sentFile = false;
		Run(SendHTTPGIF.SendWWWData());
		// Wire names differ from the static fields, email as mail, lastmissionplayed as
		// ultimamisionjugada; the saved count of 2 yields transaction1 and transaction2 from
		// transaction_1 and transaction_2.
		Assert.Equal("id=p1&mail=a@b.c&gold=10&coins=20&dinerogastado=0&ultimamisionjugada=3&ultimamisiondesbloqueada=4&transaction1=t1&transaction2=t2\n",
			File.ReadAllText(log));
	}
}
