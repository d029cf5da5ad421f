// Stand-in for the engine's UNet NetworkBehaviour, attributes and sync lists (not the real engine): roles are flags the host sets; [Command]/[ClientRpc] are plain calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Networking
{
    public class NetworkBehaviour : MonoBehaviour
    {
        bool server, localPlayer;
        public bool isServer { get { return server; } }
        public bool isLocalPlayer { get { return localPlayer; } }

        // Host control: NetworkManager marks its spawned local player; tests mark other copies. No script asks whether a copy
        // is a client, so that flag is not kept.
        public void SetNetworkRole(bool server, bool client, bool localPlayer) { this.server = server; this.localPlayer = localPlayer; }

        public virtual bool OnSerialize(NetworkWriter writer, bool initialState) { return false; }
        public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }

        // A copy made by Instantiate is not spawned: no role, and its own sync lists.
        protected internal override void OnCloned(Component source)
        {
            base.OnCloned(source);
            server = localPlayer = false;
            for (Type t = GetType(); t != typeof(NetworkBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(this) is ISyncListCopy l) f.SetValue(this, l.Copy());
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SyncVarAttribute : Attribute { public string hook; }
    [AttributeUsage(AttributeTargets.Method)] public class CommandAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class ClientRpcAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class ServerAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class ClientAttribute : Attribute { }

    interface ISyncListCopy { object Copy(); }

    public abstract class SyncList<T> : IEnumerable<T>, ISyncListCopy
    {
        List<T> items = new List<T>();
        public int Count { get { return items.Count; } }
        public T this[int i] { get { return items[i]; } set { items[i] = value; } }
        public void Add(T item) { items.Add(item); }
        public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
        object ISyncListCopy.Copy() { var c = (SyncList<T>)MemberwiseClone(); c.items = new List<T>(items); return c; }
    }
    public class SyncListInt : SyncList<int> { }
    public class SyncListString : SyncList<string> { }
}
