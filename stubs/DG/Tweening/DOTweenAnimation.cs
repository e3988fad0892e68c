// Stand-in for DOTween's DOTweenAnimation component and the DOTween namespaces the game names in
// its usings; it animates nothing.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
    }
}

namespace DG.Tweening.Core
{
}

namespace DG.Tweening.Core.Enums
{
}

namespace DG.Tweening.Plugins.Core.PathCore
{
}
