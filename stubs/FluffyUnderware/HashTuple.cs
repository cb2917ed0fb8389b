// Stand-in for the spline library's utilities that CurvyCommon.cs imports: HashTuple, a hash of
// its items, and empty declarations of the other imported namespaces.
namespace FluffyUnderware.Curvy.Utils
{
    public struct HashTuple<T1, T2, T3>
    {
        readonly int hash;
        public HashTuple(T1 item1, T2 item2, T3 item3) { hash = System.HashCode.Combine(item1, item2, item3); }
        public override int GetHashCode() { return hash; }
    }

    public struct HashTuple<T1, T2, T3, T4>
    {
        readonly int hash;
        public HashTuple(T1 item1, T2 item2, T3 item3, T4 item4) { hash = System.HashCode.Combine(item1, item2, item3, item4); }
        public override int GetHashCode() { return hash; }
    }
}

namespace FluffyUnderware.DevTools.Extensions { }
namespace FluffyUnderware.Curvy.ThirdParty.LibTessDotNet { }
