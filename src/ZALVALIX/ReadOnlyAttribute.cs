using UnityEngine;

namespace ZALVALIX
{
    /// <summary>
    /// Marks a field shown in the inspector but not edited there.
    /// </summary>
    public class ReadOnlyAttribute : PropertyAttribute
    {
    }
}
