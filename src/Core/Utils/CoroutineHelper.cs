using System.Collections;

namespace Core.Utils
{
    /// <summary>
    /// Runs coroutines for objects that are not components.
    /// </summary>
    public class CoroutineHelper : MonoSingleton<CoroutineHelper>
    {
        public void Run(IEnumerator routine)
        {
            StartCoroutine(routine);
        }
    }
}
