// Registers every scene and prefab builder, as the start does, so that the game's own LoadLevel from a
// screen reaches the next.
public static class Scenes {
	public static void Register() {
		MainScene.Register();
		TutorialPrefab.Register();
		ShopScene.Register();
		ImproveScene.Register();
		MissionsScene.Register();
		ServerMapsScene.Register();
		RoomScene.Register();
	}
}
