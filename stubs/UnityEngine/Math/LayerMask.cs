// Stand-in for the engine's LayerMask (not the real engine): a bit per layer, interchangeable with int.
namespace UnityEngine
{
    public struct LayerMask
    {
        int mask;
        public int value { get { return mask; } set { mask = value; } }
        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int v) { return new LayerMask { mask = v }; }
        public override string ToString() { return mask.ToString(); }
    }
}
