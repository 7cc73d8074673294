// Stand-in for UnityEngine.Debug: each log call writes one line to standard output.
using System;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Logging. Warnings are prefixed "Warning: ", errors "Error: ", exceptions "Exception: ".
	/// isDebugBuild follows EngineHost.Development.
	/// </summary>
	public static class Debug
	{
		public static bool isDebugBuild
		{
			get { return EngineHost.Development; }
		}

		static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}

		static void Write(string prefix, string text)
		{
			Console.Out.WriteLine(prefix + text);
		}

		////
		//// Log
		////

		public static void Log(object message)
		{
			Write("", Text(message));
		}

		public static void LogWarning(object message)
		{
			Write("Warning: ", Text(message));
		}

		public static void LogError(object message)
		{
			Write("Error: ", Text(message));
		}

		/// <summary>One line: the exception's type, message and the top of its stack.</summary>
		public static void LogException(Exception exception)
		{
			string where = "";
			StackTrace trace = new StackTrace(exception, false);
			if (trace.FrameCount > 0)
			{
				MethodBase m = trace.GetFrame(0).GetMethod();
				if (m != null)
				{
					where = " (at " + (m.DeclaringType != null ? m.DeclaringType.Name + "." : "") + m.Name + ")";
				}
			}
			Write("Exception: ", exception.GetType().Name + ": " + exception.Message + where);
		}

		public static void LogException(Exception exception, Object context)
		{
			LogException(exception);
		}
	}
}
