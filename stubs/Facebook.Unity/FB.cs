// Stand-in for the Facebook SDK, a sign-in service: it starts logged out; the host signs a user in with an id and the
// friends' ids. Signed in, it answers /me, /me/friends and a photo posted to me/photos; logged out, every call is an error.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface IGraphResult : IResult
    {
    }

    public interface ILoginResult : IResult
    {
    }

    class Result : IGraphResult, ILoginResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string UserId { get; internal set; }
        public List<string> Permissions { get; } = new List<string>();
    }

    public class Photo
    {
        public byte[] image;
        public string message;
    }

    public static class FB
    {
        static List<string> friends = new List<string>();
        public static List<Photo> photos = new List<Photo>();

        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        /// <summary>Host side: signs a user in.</summary>
        public static void SignIn(string userId, params string[] friendIds)
        {
            AccessToken.CurrentAccessToken = new AccessToken { UserId = userId };
            AccessToken.CurrentAccessToken.Permissions.Add("public_profile");
            friends = new List<string>(friendIds);
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            photos.Clear();
        }

        /// <summary>
        /// Only adds permissions for a user who is already signed in, and gives an error otherwise;
        /// the real SDK shows a login dialog.
        /// </summary>
        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            if (IsLoggedIn) AccessToken.CurrentAccessToken.Permissions.AddRange(permissions);
            callback(new Result { Error = IsLoggedIn ? null : "Not signed in" });
        }

        /// <summary>
        /// Calls back before returning and answers only three requests. The real FB.API sends a
        /// Graph API request and calls back later.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData = null)
        {
            var result = new Result();
            if (!IsLoggedIn)
            {
                result.Error = "Not signed in";
            }
            else if (query == "/me?fields=id")
            {
                result.ResultDictionary["id"] = AccessToken.CurrentAccessToken.UserId;
            }
            else if (query == "/me/friends?fields=id")
            {
                var data = new List<object>();
                foreach (string id in friends) data.Add(new Dictionary<string, object> { { "id", id } });
                result.ResultDictionary["data"] = data;
            }
            else if (query == "me/photos" && method == HttpMethod.POST && formData != null && formData.binary.ContainsKey("image"))
            {
                photos.Add(new Photo { image = formData.binary["image"], message = formData.fields.GetValueOrDefault("message") });
                result.ResultDictionary["id"] = photos.Count.ToString();
            }
            else
            {
                result.Error = "Unsupported request: " + query;
            }
            callback(result);
        }
    }
}
