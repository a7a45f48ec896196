// Stand-in for the Facebook SDK, a sign-in service: a plain local version that signs in at once and keeps the last post.
using System.Collections.Generic;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public FBResult(string iText, string iError = null)
	{
		Text = iText;
		Error = iError;
	}

	public string Text { get; }
	public string Error { get; }
}

static public class FB
{
	static public bool IsLoggedIn { get; private set; }
	static public string UserId { get; private set; }
	static public string LastFeed;

	static public void Init(InitDelegate iOnInitComplete, HideUnityDelegate iOnHideUnity = null, string iAuthResponse = null)
	{
		iOnInitComplete();
	}

	/// <summary>
	/// Here the scope is ignored and the id is fixed, while the SDK asks the player for those
	/// permissions and returns the real account's id.
	/// </summary>
	static public void Login(string iScope, FacebookDelegate iCallback)
	{
		IsLoggedIn = true;
		UserId = "local_user";
		iCallback(new FBResult(UserId));
	}

	static public void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback)
	{
		LastFeed = linkDescription;
		callback(new FBResult(linkDescription));
	}
}
