using UnityEngine;

namespace ZALVALIX
{
    public static class EaFloat
    {
        public static float clamp(float value, float min, float max)
        {
            return Mathf.Clamp(value, min, max);
        }
    }
}
