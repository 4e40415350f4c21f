// Stand-in for Unity's networking (UNET) clients: NetworkClient, NetworkConnection, PlayerController and ClientScene;
// a client's connection reaches the host of its match in this process, without sockets.
using System.Collections.Generic;
using UnityEngine.Networking.Match;

namespace UnityEngine.Networking
{
    public class NetworkClient
    {
        public static List<NetworkClient> allClients { get; } = new List<NetworkClient>();

        public NetworkConnection connection { get; private set; }

        public NetworkClient() { allClients.Add(this); }

        /// <summary>Joins the match through the relay.</summary>
        public void Connect(MatchInfo matchInfo)
        {
            connection = new NetworkConnection { m_Match = matchInfo };
            matchInfo.m_Players++;
        }
    }

    public class NetworkConnection
    {
        internal MatchInfo m_Match;

        public List<PlayerController> playerControllers { get; } = new List<PlayerController>();
    }

    public class PlayerController
    {
        public short playerControllerId;
        public GameObject gameObject;
    }

    public static class ClientScene
    {
        static NetworkConnection s_ReadyConnection;

        public static bool Ready(NetworkConnection conn)
        {
            s_ReadyConnection = conn;
            return conn != null;
        }

        public static bool AddPlayer(short playerControllerId) { return AddPlayer(s_ReadyConnection, playerControllerId); }

        /// <summary>The host of the connection's match spawns the player; false when that host is not in this process.</summary>
        public static bool AddPlayer(NetworkConnection readyConn, short playerControllerId)
        {
            var host = readyConn.m_Match.m_Host;
            if (host == null) return false;
            host.OnServerAddPlayer(readyConn, playerControllerId);
            return true;
        }
    }
}
