// Stand-in for the game's score server at scores.example (a game's server, not rebuilt): rows in memory,
// id:name:stars:s1:…:s45 (stars = levels opened, s = best stretch of each level, "0" when none), seeded by the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace ScoreServer
{
    public class Server
    {
        public const int Levels = 45;
        public readonly List<string[]> rows = new List<string[]>();
        readonly string secret;

        public Server(string secret)
        {
            this.secret = secret;
        }

        /// <summary>Adds a player: the stretches given are those of levels 1, 2, …; the others are "0".</summary>
        public void Seed(string id, string name, int stars, params string[] stretches)
        {
            rows.Add(new[] { id, name, stars.ToString() }.Concat(stretches).Concat(Enumerable.Repeat("0", Levels - stretches.Length)).ToArray());
        }

        public string[] Row(string id) => rows.FirstOrDefault(r => r[0] == id);

        /// <summary>Answers a request to a path with its form or query fields; null is an error answer.</summary>
        public string Answer(string path, Dictionary<string, string> form)
        {
            switch (path)
            {
                case "/getplayer.php":
                    string id = form["playerID"];
                    if (Row(id) == null) Seed(id, "", 0);
                    return string.Join(":", Row(id));
                case "/getfriends.php":
                    return string.Join(";", form["friendIDs"].Split(':').Select(Row).Where(r => r != null).Select(r => string.Join(":", r)));
                case "/changename.php":
                    string expected = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(form["name"] + form["id"] + secret))).ToLowerInvariant();
                    if (form["hash"] != expected || Row(form["id"]) == null) return null;
                    Row(form["id"])[1] = form["name"];
                    return "OK";
                case "/gettopthree.php":
                    int level = int.Parse(form["levelnumber"].Substring(1));
                    return string.Join(";", rows.Select(r => new { name = r[1], stretch = Stretch(r[2 + level]) }).Where(r => r.stretch > 0)
                        .OrderBy(r => r.stretch).Take(int.Parse(form["numberof"])).Select(r => r.name + ":" + r.stretch.ToString(CultureInfo.InvariantCulture)));
                default:
                    return null;
            }
        }

        static float Stretch(string s) => float.Parse(s.Replace(',', '.'), CultureInfo.InvariantCulture);
    }
}
