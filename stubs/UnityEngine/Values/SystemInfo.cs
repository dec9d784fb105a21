// Stand-in for UnityEngine's SystemInfo and Profiler (engine not available here).
namespace UnityEngine
{
    public static class SystemInfo
    {
        // Device memory in MB; a plain fixed answer.
        public static int systemMemorySize { get { return 2048; } }
    }

    public static class Profiler
    {
        public static long GetTotalAllocatedMemory()
        {
            return System.GC.GetTotalMemory(false);
        }
    }
}
