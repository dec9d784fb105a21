// Stand-in for UnityEngine's Debug (engine not available here): messages go to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }
    }
}
