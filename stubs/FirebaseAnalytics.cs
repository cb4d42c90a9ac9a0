// Stand-in for the Firebase Analytics service, which is not reached from here: each event is written as one line.
using System;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static void LogEvent(string name, string parameterName, int parameterValue) =>
			Console.WriteLine($"analytics: {name} {parameterName}={parameterValue}");
	}
}
