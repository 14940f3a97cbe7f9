// Stand-in for the Facebook sign-in plug-in (FB, FBResult): sign-in is refused, so nobody is ever logged in.
using System;
using UnityEngine;

public class FBResult
{
	public string Error;

	public FBResult(string error)
	{
		Error = error;
	}
}

public static class FB
{
	public static bool IsLoggedIn { get { return false; } }
	public static string AppId { get { return ""; } }
	public static string UserId { get { return ""; } }

	public static void Login(string scope, Action<FBResult> callback)
	{
		callback(new FBResult("sign-in is not available"));
	}

	public static void Feed(string linkCaption, string picture, string link, string linkName)
	{
		Debug.Log("FB: feed is not available");
	}
}
