/*
 * Pairs a float progress value with a completion flag.
 */
using UnityEngine;

namespace Core.Utils
{
    public struct ProgressResponse
    {
        public float progress;
        public bool isDone;
    }
}
