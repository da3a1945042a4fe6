/*
 * A logging facade whose six overloads all have empty bodies, so every message and context passed
 * in is discarded and nothing reaches the Unity console.
 */
using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class DZDebug
{
    public static void Log(string message)
    {
    }

    public static void Log(string message, UnityEngine.Object context)
    {
    }

    public static void LogWarning(string message)
    {
    }

    public static void LogWarning(string message, UnityEngine.Object context)
    {
    }

    public static void LogError(string message)
    {
    }

    public static void LogError(string message, UnityEngine.Object context)
    {
    }
}
