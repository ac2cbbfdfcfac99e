// Stand-in for the Facebook SDK, a sign-in service that cannot be had here: the one call that
// FacebookManager makes. It prints what it would post, the picture as the text it holds.
using System.Text;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { GET, POST, DELETE }

	public delegate void FacebookDelegate(FBResult result);

	public class FBResult
	{
		public string Error;
		public string Text = string.Empty;
	}
}

public static class FB
{
	public static void API(string query, Facebook.HttpMethod method, Facebook.FacebookDelegate callback, WWWForm formData)
	{
		Debug.Log("Facebook: " + method + " " + query);
		foreach (var file in formData.files)
			Debug.Log(file.field + " " + file.fileName + ":\n" + Encoding.UTF8.GetString(file.data));
		callback(new Facebook.FBResult());
	}
}
