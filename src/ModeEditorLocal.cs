using UnityEngine;

/// <summary>
/// The local editor's object in a room (DeadHunter.MODE_LEVEL_LOCAL_EDITOR): a local mission made or chosen
/// in the ServerMaps scene is edited here. ui_create_level finds it to offer save and share instead of
/// create; the mission's people are edited through ModeEditor.
/// </summary>
public class ModeEditorLocal : MonoBehaviour {
}
