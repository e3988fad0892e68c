using System.Collections;
using UnityEngine;

namespace ZALVALIX
{
    public static class EaCorountine
    {
        /// <summary>
        /// Runs the routine as a coroutine of the given behaviour.
        /// </summary>
        public static void Invoke(IEnumerator routine, MonoBehaviour behaviour)
        {
            behaviour.StartCoroutine(routine);
        }
    }
}
