// Stand-in for UnityEngine's static services: Time (advanced by Engine's frames), Random
// (System.Random), Mathf, Debug (to standard error) and Application (a phone on Wi-Fi).
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;

        internal static void Advance(float frameTime)
        {
            // No cap here; Unity keeps deltaTime at or below Time.maximumDeltaTime.
            deltaTime = frameTime * timeScale;
            time += deltaTime;
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        // An int from min up to max, max left out.
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }

        // A float from min to max, both in.
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
    }

    public static class Mathf
    {
        public static int Min(int a, int b) { return a < b ? a : b; }

        public static float Min(float a, float b) { return a < b ? a : b; }

        public static float Sin(float f) { return (float)Math.Sin(f); }

        public static float Cos(float f) { return (float)Math.Cos(f); }

        public static float Atan(float f) { return (float)Math.Atan(f); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }

        // A line in the editor's scene view: there is no editor here to draw it in.
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
    }
}
