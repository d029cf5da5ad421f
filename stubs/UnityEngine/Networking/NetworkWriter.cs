// Stand-in for the engine's UNet NetworkWriter/NetworkReader (not the real engine): the types that OnSerialize and
// OnDeserialize take; nothing is serialised in one process.
namespace UnityEngine.Networking
{
    public class NetworkWriter { }
    public class NetworkReader { }
}
