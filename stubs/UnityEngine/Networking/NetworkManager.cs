// Stand-in for Unity's networking (UNET) NetworkManager: a match's host and its clients are joined in this one process,
// without sockets; the host loads the online scene, spawns the player prefab for each connection that adds a player,
// and stopping loads the offline scene.
using System.Collections.Generic;
using UnityEngine.Networking.Match;
using UnityEngine.SceneManagement;

namespace UnityEngine.Networking
{
    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager singleton;

        public GameObject playerPrefab;
        public string onlineScene = "";
        public string offlineScene = "";
        public string matchName = "default";
        public uint matchSize = 4;
        public NetworkMatch matchMaker;
        public MatchInfo matchInfo;
        public NetworkClient client;

        void Awake()
        {
            singleton = this;
            DontDestroyOnLoad(gameObject);
        }

        public void StartMatchMaker() { matchMaker = gameObject.AddComponent<NetworkMatch>(); }

        public void StopMatchMaker()
        {
            if (matchMaker != null) Destroy(matchMaker);
            matchMaker = null;
        }

        public NetworkClient StartHost(MatchInfo info)
        {
            info.m_Host = this;
            return StartClient(info);
        }

        public NetworkClient StartClient(MatchInfo info)
        {
            matchInfo = info;
            client = new NetworkClient();
            client.Connect(info);
            ClientScene.Ready(client.connection);
            OnStartClient(client);
            if (onlineScene != "") SceneManager.LoadScene(onlineScene);
            return client;
        }

        /// <summary>A host's match goes from the relay with it; a client only leaves.</summary>
        public void StopHost()
        {
            if (matchInfo != null && matchInfo.m_Host == this)
            {
                matchInfo.m_Host = null;
                NetworkMatch.s_Matches.Remove(matchInfo);
            }
            StopClient();
        }

        public void StopClient()
        {
            OnStopClient();
            NetworkClient.allClients.Remove(client);
            client = null;
            if (offlineScene != "") SceneManager.LoadScene(offlineScene);
        }

        public virtual void OnStartClient(NetworkClient client) { }
        public virtual void OnStopClient() { }

        public virtual void OnMatchCreate(bool success, string extendedInfo, MatchInfo matchInfo) { if (success) StartHost(matchInfo); }
        public virtual void OnMatchJoined(bool success, string extendedInfo, MatchInfo matchInfo) { if (success) StartClient(matchInfo); }
        public virtual void OnMatchList(bool success, string extendedInfo, List<MatchInfoSnapshot> matchList) { }

        /// <summary>
        /// Spawns the player prefab for the connection. With every client in this process there is one copy of each
        /// player: it is the local player when the connection is this manager's own client's.
        /// </summary>
        public virtual void OnServerAddPlayer(NetworkConnection conn, short playerControllerId)
        {
            var player = (GameObject)Instantiate(playerPrefab);
            conn.playerControllers.Add(new PlayerController { gameObject = player, playerControllerId = playerControllerId });
            var behaviours = player.GetComponents<NetworkBehaviour>();
            foreach (var b in behaviours)
            {
                b.isLocalPlayer = client != null && conn == client.connection;
                b.OnStartClient();
            }
            foreach (var b in behaviours)
                if (b.isLocalPlayer) b.OnStartLocalPlayer();
        }

        internal static void ResetNetwork()
        {
            singleton = null;
            NetworkClient.allClients.Clear();
            ClientScene.Ready(null);
            NetworkMatch.s_Matches.Clear();
        }
    }
}
