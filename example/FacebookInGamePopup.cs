using UnityEngine;

// The Facebook pop-up shown in a room, as its prefab would hold it: the message, and the login, "no" and
// close buttons. The room's builder places it; it is not a scene of its own.
public static class FacebookInGamePopup {
	public static GameObject Build() {
		GameObject popup = new GameObject("ui_facebook_ingame");
		DHFacebookInGame fb = popup.AddComponent<DHFacebookInGame>();
		fb.mensaje = popup.AddComponent<tk2dTextMesh>();
		fb.btn_login = MainScene.Button("btn_login", popup.transform, popup, "FacebookInit").gameObject;
		fb.btn_no = MainScene.Button("btn_no", popup.transform, popup, "close").gameObject;
		fb.bnt_close = MainScene.Button("btn_close", popup.transform, popup, "close").gameObject;
		return popup;
	}
}
