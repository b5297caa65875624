using UnityEngine;

// The Facebook pop-up shown in a room, as its prefab would hold it: the message, and the login, "no" and
// close buttons. The room's builder places it; it is not a scene of its own.
public static class FacebookInGamePopup {
	public static GameObject Build() {
		GameObject popup = new GameObject("ui_facebook_ingame");
		DHFacebookInGame fb = popup.AddComponent<DHFacebookInGame>();
		fb.mensaje = popup.AddComponent<tk2dTextMesh>();
		fb.btn_login = Button("btn_login", popup, "FacebookInit");
		fb.btn_no = Button("btn_no", popup, "close");
		fb.bnt_close = Button("btn_close", popup, "close");
		return popup;
	}

	static GameObject Button(string name, GameObject popup, string message) {
		GameObject button = new GameObject(name);
		button.transform.parent = popup.transform;
		tk2dUIItem item = button.AddComponent<tk2dUIItem>();
		item.sendMessageTarget = popup;
		item.SendMessageOnClickMethodName = message;
		return button;
	}
}
