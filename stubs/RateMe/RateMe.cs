// Stand-in for the RateMe plug-in (the store's rating dialog, not rebuilt): prints the prompt it
// would show.
using System;
using UnityEngine;

public static class RateMe {
	static TimeSpan remindMeDelay;

	public static void setRemindMeDelay (TimeSpan delay) {
		remindMeDelay = delay;
	}

	public static void askToRate (string appId, string title, string message, string rateButton, string remindButton, string neverButton) {
		Host.Print("rate prompt: " + title + " " + message + " [" + rateButton + "] [" + remindButton + " (" + remindMeDelay.TotalHours + "h)] [" + neverButton + "]");
	}
}
