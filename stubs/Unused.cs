// Stand-ins for DG.Tweening and EZObjectPools: the scripts import them and use nothing from them; a
// namespace needs one type to be seen from another assembly.
namespace DG.Tweening
{
    internal static class Unused { }
}

namespace EZObjectPools
{
    internal static class Unused { }
}
