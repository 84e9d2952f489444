// Stand-in for Photon PUN, the game's network service, which is not rebuilt. There is no server and
// this client is the only one: it starts disconnected; once the host switches on offlineMode, as
// PUN's offline mode does, it is connected and the master client. An RPC for all clients runs here,
// one for the others reaches nobody.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Photon {
	public class MonoBehaviour : UnityEngine.MonoBehaviour {
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

public class PunRPC : Attribute { }

public enum PhotonTargets { All, Others }

public class PhotonPlayer { }

public class PhotonView : Component {
	public void RPC(string methodName, PhotonTargets target, params object[] parameters) {
		if (target == PhotonTargets.All)
			Engine.Send(gameObject, methodName, parameters);
	}
}

public static class PhotonNetwork {
	/// <summary>Prefabs for Instantiate, registered by the host under their names.</summary>
	public static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
	public static bool connected { get; private set; }
	public static bool offlineMode { get { return connected; } set { connected = value; } }
	public static bool isMasterClient { get { return connected; } }
	public static bool isMessageQueueRunning = true;

	/// <summary>Builds the prefab at that place, then wakes it; null while disconnected, as in PUN.</summary>
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group) {
		if (!connected)
			return null;
		Engine.building = true;
		GameObject go = prefabs[prefabName]();
		Engine.building = false;
		go.transform.position = position;
		go.transform.rotation = rotation;
		Engine.Wake(go);
		return go;
	}

	public static void LeaveRoom(bool becomeInactive) { connected = false; }
	public static void Disconnect() { connected = false; }
}
