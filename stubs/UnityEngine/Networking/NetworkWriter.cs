// Stand-in for the engine's UNet NetworkWriter/NetworkReader (not the real engine): values round-trip through a byte buffer.
using System.IO;

namespace UnityEngine.Networking
{
    public class NetworkWriter
    {
        readonly MemoryStream ms = new MemoryStream();
        readonly BinaryWriter w;
        public NetworkWriter() { w = new BinaryWriter(ms); }
        public byte[] ToArray() { w.Flush(); return ms.ToArray(); }
        public void Write(bool v) { w.Write(v); }
        public void Write(int v) { w.Write(v); }
        public void Write(uint v) { w.Write(v); }
        public void Write(float v) { w.Write(v); }
        public void Write(string v) { w.Write(v ?? ""); }
        public void Write(Vector2 v) { w.Write(v.x); w.Write(v.y); }
        public void Write(Vector3 v) { w.Write(v.x); w.Write(v.y); w.Write(v.z); }
        public void Write(Quaternion v) { w.Write(v.x); w.Write(v.y); w.Write(v.z); w.Write(v.w); }
    }

    public class NetworkReader
    {
        readonly BinaryReader r;
        public NetworkReader(byte[] buffer) { r = new BinaryReader(new MemoryStream(buffer)); }
        public NetworkReader(NetworkWriter writer) : this(writer.ToArray()) { }
        public bool ReadBoolean() { return r.ReadBoolean(); }
        public int ReadInt32() { return r.ReadInt32(); }
        public uint ReadUInt32() { return r.ReadUInt32(); }
        public float ReadSingle() { return r.ReadSingle(); }
        public string ReadString() { return r.ReadString(); }
        public Vector2 ReadVector2() { return new Vector2(r.ReadSingle(), r.ReadSingle()); }
        public Vector3 ReadVector3() { return new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }
        public Quaternion ReadQuaternion() { return new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }
    }
}
