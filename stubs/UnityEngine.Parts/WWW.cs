// Stand-in for UnityEngine's WWW (the Unity engine can't be had here): only its URL escaping
// (UTF-8, a space becomes '+').
using System.Net;

namespace UnityEngine
{
    public class WWW
    {
        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }
}
