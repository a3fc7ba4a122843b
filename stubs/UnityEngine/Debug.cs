// Engine stand-in for Debug: the log, written to standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Console.Out.WriteLine(message ?? "Null");

		public static void LogWarning(object message) => Console.Out.WriteLine("Warning: " + (message ?? "Null"));

		public static void LogError(object message) => Console.Out.WriteLine("Error: " + (message ?? "Null"));

		/// <summary>The exception and its stack down to where the engine called the script.</summary>
		public static void LogException(Exception exception)
		{
			Console.Out.WriteLine(exception.GetType().FullName + ": " + exception.Message);
			foreach (string frame in (exception.StackTrace ?? "").Split('\n', StringSplitOptions.RemoveEmptyEntries))
			{
				if (frame.Contains("System.Reflection.") || frame.Contains("InvokeStub_") || frame.Contains("UnityEngine.Coroutine.Step"))
					break;
				Console.Out.WriteLine(frame.TrimEnd());
			}
		}
	}
}
