using UnityEngine;

namespace ZALVALIX
{
    public static class EaInt
    {
        public static int clamp(int value, int min, int max)
        {
            return Mathf.Clamp(value, min, max);
        }
    }
}
