// Stand-in for Prime31's Facebook and Twitter plug-ins (sign-in services, not rebuilt): login
// succeeds on the next frame, a post is printed with its text, and both are reported back through
// the same events and completion handler the game listens to. Tests may set the internal error
// strings.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31 {
	public class P31Error {
		public string message;

		public P31Error (string message) {
			this.message = message;
		}
	}

	public static class Utils {
		/// <summary>Writes the object, a list as its items, to the error output.</summary>
		public static void logObject (object obj) {
			if (obj is System.Collections.IEnumerable items && !(obj is string))
				obj = "[" + string.Join(", ", System.Linq.Enumerable.Cast<object>(items)) + "]";
			Console.Error.WriteLine(obj);
		}
	}
}

public enum FacebookSessionDefaultAudience { None, OnlyMe, Friends, Everyone }

public static class FacebookManager {
	public static event Action sessionOpenedEvent;
	public static event Action<Prime31.P31Error> loginFailedEvent;
	public static event Action<Prime31.P31Error> dialogFailedEvent;
	public static event Action<Prime31.P31Error> reauthorizationFailedEvent;
	public static event Action reauthorizationSucceededEvent;

	internal static void Login (string error) {
		if (error != null) {
			if (loginFailedEvent != null) loginFailedEvent(new Prime31.P31Error(error));
		} else if (sessionOpenedEvent != null) sessionOpenedEvent();
	}

	internal static void Reauthorized (string error) {
		if (error != null) {
			if (reauthorizationFailedEvent != null) reauthorizationFailedEvent(new Prime31.P31Error(error));
		} else if (reauthorizationSucceededEvent != null) reauthorizationSucceededEvent();
	}
}

public static class FacebookCombo {
	internal static string loginError, reauthorizationError;
	static List<object> permissions = new List<object>();

	/// <summary>
	/// This stub does nothing here, while the plug-in's init starts the native Facebook SDK.
	/// </summary>
	public static void init () {}

	public static bool isSessionValid () {
		return permissions.Count > 0;
	}

	public static void loginWithReadPermissions (string[] readPermissions) {
		Host.answers.Add(() => {
			if (loginError == null)
				permissions.AddRange(readPermissions);
			FacebookManager.Login(loginError);
		});
	}

	public static List<object> getSessionPermissions () {
		return new List<object>(permissions);
	}

	/// <summary>
	/// The audience argument is ignored in this stub; the plug-in passes it on as the default
	/// audience for posts.
	/// </summary>
	public static void reauthorizeWithPublishPermissions (string[] publishPermissions, FacebookSessionDefaultAudience audience) {
		if (reauthorizationError == null)
			permissions.AddRange(publishPermissions);
		FacebookManager.Reauthorized(reauthorizationError);
	}

	public static void logout () {
		permissions.Clear();
	}
}

public class Facebook {
	public static readonly Facebook instance = new Facebook();
	internal static string postError;

	public void postMessageWithLink (string message, string link, string caption, Action<string, object> completionHandler) {
		if (postError == null)
			Host.Print("post Facebook: " + message + " " + link + " (" + caption + ")");
		completionHandler(postError, postError == null ? message : null);
	}
}

public static class TwitterManager {
	public static event Action<string> loginSucceededEvent;
	public static event Action<string> loginFailedEvent;
	public static event Action<object> requestDidFinishEvent;
	public static event Action<string> requestDidFailEvent;

	internal static void Login (string error) {
		if (error != null) {
			if (loginFailedEvent != null) loginFailedEvent(error);
		} else if (loginSucceededEvent != null) loginSucceededEvent("player");
	}

	internal static void Posted (string error, object result) {
		if (error != null) {
			if (requestDidFailEvent != null) requestDidFailEvent(error);
		} else if (requestDidFinishEvent != null) requestDidFinishEvent(result);
	}
}

public static class TwitterCombo {
	internal static string loginError, postError;
	static bool loggedIn;

	/// <summary>
	/// Both keys are ignored in this stub, while the plug-in needs them to reach Twitter.
	/// </summary>
	public static void init (string consumerKey, string consumerSecret) {}

	public static bool isLoggedIn () {
		return loggedIn;
	}

	public static void showLoginDialog () {
		Host.answers.Add(() => {
			loggedIn = loginError == null;
			TwitterManager.Login(loginError);
		});
	}

	public static void postStatusUpdate (string status) {
		if (postError == null)
			Host.Print("post Twitter: " + status);
		TwitterManager.Posted(postError, status);
	}

	public static void logout () {
		loggedIn = false;
	}
}
