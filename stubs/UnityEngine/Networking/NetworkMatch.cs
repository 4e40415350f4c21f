// Stand-in for Unity's networking (UNET) match maker and its relay service: the matches are kept in this process and
// every request is answered at once.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking.Types
{
    public enum NetworkID : ulong { }
}

namespace UnityEngine.Networking.Match
{
    public class MatchInfo
    {
        public NetworkID networkId { get; internal set; }
        internal uint m_Size, m_Players;
        internal NetworkManager m_Host;
    }

    public class MatchInfoSnapshot
    {
        public NetworkID networkId { get; internal set; }
    }

    public class NetworkMatch : MonoBehaviour
    {
        public delegate void DataResponseDelegate<T>(bool success, string extendedInfo, T responseData);

        internal static readonly List<MatchInfo> s_Matches = new List<MatchInfo>();
        static ulong s_LastId;

        public void CreateMatch(string matchName, uint matchSize, bool matchAdvertise, string matchPassword, string publicClientAddress,
            string privateClientAddress, int eloScoreForMatch, int requestDomain, DataResponseDelegate<MatchInfo> callback)
        {
            var match = new MatchInfo { networkId = (NetworkID)(++s_LastId), m_Size = matchSize };
            s_Matches.Add(match);
            callback(true, "", match);
        }

        /// <summary>The matches that have room for another player.</summary>
        public void ListMatches(int startPageNumber, int resultPageSize, string matchNameFilter, bool filterOutPrivateMatchesFromResults,
            int eloScoreTarget, int requestDomain, DataResponseDelegate<List<MatchInfoSnapshot>> callback)
        {
            // The page number, name filter and private-match flag are ignored here, where Unity's
            // match maker pages and filters the list by them.
            callback(true, "", s_Matches.Where(m => m.m_Players < m.m_Size).Take(resultPageSize)
                .Select(m => new MatchInfoSnapshot { networkId = m.networkId }).ToList());
        }

        public void JoinMatch(NetworkID netId, string matchPassword, string publicClientAddress, string privateClientAddress,
            int eloScoreForClient, int requestDomain, DataResponseDelegate<MatchInfo> callback)
        {
            // The password is ignored here; Unity's service refuses a join with a wrong one.
            var match = s_Matches.Find(m => m.networkId == netId);
            callback(match != null, "", match);
        }
    }
}
