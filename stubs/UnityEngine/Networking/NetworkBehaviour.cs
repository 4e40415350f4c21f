// Stand-in for Unity's networking (UNET) NetworkBehaviour and its Command and ClientRpc attributes: with the host and its
// clients in one process and no code weaver, a command or an RPC is a plain call on the one copy of the object.
using System;

namespace UnityEngine.Networking
{
    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isLocalPlayer { get; internal set; }

        public virtual void OnStartClient() { }
        public virtual void OnStartLocalPlayer() { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CommandAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ClientRpcAttribute : Attribute { }
}
