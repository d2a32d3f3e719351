// Stand-in for the Chartboost ad service, which can't be had here: each call prints what it was asked.
using System;

namespace Chartboost {
	public static class CBBinding {
		public static void init (string appId, string appSignature) { Console.WriteLine("Chartboost: init " + appId); }
		public static void cacheInterstitial (string location) { Console.WriteLine("Chartboost: cache interstitial \"" + location + "\""); }
		public static void showInterstitial (string location) { Console.WriteLine("Chartboost: show interstitial \"" + location + "\""); }
		public static void pause (bool paused) { Console.WriteLine("Chartboost: pause " + paused); }
		public static void destroy () { Console.WriteLine("Chartboost: destroy"); }
	}
}
