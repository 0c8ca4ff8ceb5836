// What the Unity player does around the game's scripts: it registers the build's scenes, loads
// the first, runs frames, turns a tap into the call its button's OnClick makes, and sends the
// application messages. The screen is every active Text with its object's path.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    public static class Player
    {
        // What the ad network's rewarded video gives, as its ad unit is set up.
        public const int VideoReward = 20;
        /// <summary>
        /// Each path's value on the last screen, used to mark what changed with "*" and what went
        /// with "-".
        /// </summary>
        static Dictionary<string, string> shown = new Dictionary<string, string>();
        /// <summary>
        /// InterstitialAd.shown as seen at the last screen.
        /// </summary>
        static int interstitials;

        // Starts the game as at launch: statics fresh, PlayerPrefs read anew, MainMenu loaded.
        public static string Launch()
        {
            // Statics are reset first so a second Launch starts like a fresh process. Clearing
            // shown makes the first screen mark every line as new.
            Statics.Reset(typeof(WaveController).Assembly);
            shown.Clear();
            interstitials = 0;
            RewardBasedVideoAd.Instance.reward = new Reward { Amount = VideoReward };
            // Scenes are numbered in the order they are registered, so MainMenu is 0 and GamePlay
            // is 1.
            SceneManager.Register("MainMenu", MainMenu.Build);
            SceneManager.Register("GamePlay", GamePlay.Build);
            // Prefabs must be registered before the first scene loads, so Resources.Load finds
            // them.
            GamePlay.Prefabs();
            SceneManager.Load(0);
            // The first frame starts the scripts; MenuController.InitPanels builds the panels a frame later.
            Engine.Tick();
            Engine.Tick();
            return Screen();
        }

        // One typed line: `Object.Method [arg]` taps a button, `wait S` runs S seconds of frames,
        // `buttons` lists the taps that work now, `pause` and `resume` put the game away and back.
        public static string Run(string line)
        {
            // Only the first space splits, so the rest of the line stays one argument: "wait 1.5"
            // gives "wait" and "1.5".
            string[] words = line.Trim().Split(' ', 2);
            string said = "";
            if (words[0] == "wait")
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
            else if (words[0] == "buttons")
                said = Buttons();
            else if (words[0] == "pause" || words[0] == "resume")
            {
                Pause(words[0] == "pause");
                if (words[0] == "pause") PlayerPrefs.Save();
            }
            else if (words[0].Length > 0)
            {
                said = Tap(words[0], words.Length > 1 ? words[1].Trim() : null);
                // One frame runs after the tap so its effects are on the screen returned.
                Engine.Tick();
            }
            return "> " + line.Trim() + "\n" + said + Screen();
        }

        // Loads a scene as a button that opens it would, and runs frames until it is there.
        public static string LoadScene(string name)
        {
            AsyncOperation loading = SceneManager.LoadSceneAsync(name);
            while (!loading.isDone) Engine.Tick();
            // One more frame after isDone lets the new scene's scripts start before the screen is
            // read.
            Engine.Tick();
            return Screen();
        }

        public static void Wait(float seconds)
        {
            // Frames = seconds / FrameTime rounded, with halves going to even. If FrameTime were
            // 0.02, "wait 2" would run 100 frames.
            for (int i = 0; i < Math.Round(seconds / Engine.FrameTime); i++) Engine.Tick();
        }

        public static void Quit()
        {
            Engine.Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        public static void Pause(bool pause) { Engine.Broadcast("OnApplicationPause", pause); }

        public static void Focus(bool focus) { Engine.Broadcast("OnApplicationFocus", focus); }

        // The object at the end of a path, one on screen before one that is not.
        public static GameObject Find(string path)
        {
            // When nothing matches, the default pair's Value is null, so the result is null.
            return Objects().Where(o => Matches(o.Key, path)).OrderBy(o => o.Value.activeInHierarchy ? 0 : 1).FirstOrDefault().Value;
        }

        // Every object on screen at the end of a path.
        public static List<GameObject> FindAll(string path)
        {
            return Objects().Where(o => Matches(o.Key, path) && o.Value.activeInHierarchy).Select(o => o.Value).ToList();
        }

        // A tap on a button on screen whose OnClick calls Method(arg) on the object at `path`
        // (the object it calls may be hidden, as a panel the button opens); on a slider, the
        // argument is the value it is dragged to before its OnValueChanged calls Method().
        static string Tap(string target, string arg)
        {
            // The method follows the last dot, so "A.B.Click" taps Click on path "A.B".
            int dot = target.LastIndexOf('.');
            if (dot < 0) return "can't tap " + target + ": say Object.Method [arg]\n";
            string path = target.Substring(0, dot), method = target.Substring(dot + 1);
            List<Selectable> controls = Controls(Objects().ToDictionary(o => o.Value, o => o.Key), path, method, arg);
            // The first tappable match wins. Other matches are passed over.
            Selectable control = controls.FirstOrDefault(Tappable);
            if (control == null)
            {
                string why = controls.Count == 0 ? "no button does that" : controls.Any(c => c.gameObject.activeInHierarchy) ? "not interactable" : "not on screen";
                return "can't tap " + target + (arg == null ? "" : " " + arg) + ": " + why + "\n";
            }
            if (control is Slider slider)
            {
                if (arg == null) return "can't tap " + target + ": say the value to drag it to\n";
                slider.value = float.Parse(arg, CultureInfo.InvariantCulture);
                // The slider's method is called with no argument once the value is set, so the
                // lookup below finds the parameterless overload.
                arg = null;
            }
            MethodInfo m = control.target.GetType().GetMethods().First(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            // Parsed with the invariant culture, so "1.5" reads the same whatever the machine's
            // locale.
            object[] args = arg == null ? new object[0] : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
            try
            {
                m.Invoke(control.target, args);
            }
            catch (TargetInvocationException e)
            {
                // An exception inside the game's method is reported like any game error and shows
                // as a "!" line on the next screen, instead of ending the run.
                Engine.Report(e.InnerException);
            }
            return "";
        }

        // The buttons and sliders whose call is Method(arg) on the object at `path`.
        static List<Selectable> Controls(Dictionary<GameObject, string> paths, string path, string method, string arg)
        {
            // Arguments compare ignoring case. A missing argument only matches buttons with none.
            // Sliders match whatever argument is given, since it is their value.
            return paths.Keys.Select(o => o.GetComponent<Selectable>())
                .Where(c => c != null && c.target != null && c.method == method && (c is Slider || string.Equals(c.argument, arg, StringComparison.OrdinalIgnoreCase))
                    && Matches(paths[Target(c)], path)).ToList();
        }

        /// <summary>
        /// The path compared is that of the object the call goes to, not of the button.
        /// </summary>
        static GameObject Target(Selectable c) { return c.target as GameObject ?? ((Component)c.target).gameObject; }

        /// <summary>
        /// A control with no Image counts as tappable. Only an Image with raycastTarget off blocks
        /// it, as on a locked HUD button.
        /// </summary>
        static bool Tappable(Selectable c) { return c.gameObject.activeInHierarchy && c.interactable && c.GetComponent<Image>()?.raycastTarget != false; }

        // Every tap that works now, as the shortest line that makes it, with the button's path beside it.
        static string Buttons()
        {
            Dictionary<GameObject, string> paths = Objects().ToDictionary(o => o.Value, o => o.Key);
            var output = new StringBuilder();
            foreach (Selectable c in paths.Keys.Select(o => o.GetComponent<Selectable>()).Where(c => c != null && c.target != null && Tappable(c)))
            {
                string[] parts = paths[Target(c)].Split('/');
                // Suffixes run shortest first: "HUD/Attack/Button" yields "Button", then
                // "Attack/Button", then the full path.
                IEnumerable<string> suffixes = Enumerable.Range(1, parts.Length).Select(n => string.Join("/", parts.Skip(parts.Length - n)));
                string arg = c is Slider slider ? slider.minValue + ".." + slider.maxValue : c.argument;
                // Index-free forms are tried before indexed ones. The first that leads back to
                // this very control is kept. If none does, the control is left off the list.
                string path = suffixes.Select(p => Regex.Replace(p, @"\[\d+\]", "")).Concat(suffixes)
                    .FirstOrDefault(p => Controls(paths, p, c.method, c.argument).FirstOrDefault(Tappable) == c);
                if (path != null) output.Append("  " + path + "." + c.method + (arg == null ? "" : " " + arg) + "    (" + paths[c.gameObject] + ")\n");
            }
            return output.ToString();
        }

        // A path matches the end of an object's; without [n] it stands for any of the same name.
        static bool Matches(string path, string asked)
        {
            // Indices are kept on the object's path only when the asked path has one. So
            // "GiftPanel/Gift" matches Gift[0] to Gift[2], while "Gift[1]" matches only one.
            string plain = asked.Contains('[') ? path : Regex.Replace(path, @"\[\d+\]", "");
            // Matching at a "/" keeps "Button" from matching "XButton".
            return plain == asked || plain.EndsWith("/" + asked);
        }

        // Every live object by its path; siblings of one name are told apart as Name[0], Name[1]...
        static IEnumerable<KeyValuePair<string, GameObject>> Objects()
        {
            // The order of Engine.objects decides the [n] numbers of same-named roots.
            List<Transform> roots = Engine.objects.Where(o => o.transform.parent == null).Select(o => o.transform).ToList();
            return Walk(roots, "");
        }

        static IEnumerable<KeyValuePair<string, GameObject>> Walk(List<Transform> level, string prefix)
        {
            var seen = new Dictionary<string, int>();
            foreach (Transform t in level)
            {
                string name = t.gameObject.name;
                seen[name] = seen.TryGetValue(name, out int n) ? n + 1 : 0;
                // An index is added only when two or more siblings share the name. A lone one has
                // none, and a duplicate's indices count from 0.
                string path = prefix + name + (level.Count(x => x.gameObject.name == name) > 1 ? "[" + seen[name] + "]" : "");
                yield return new KeyValuePair<string, GameObject>(path, t.gameObject);
                foreach (KeyValuePair<string, GameObject> below in Walk(t.children, path + "/")) yield return below;
            }
        }

        // The screen: every active Text by its path, each active Slider as value/max and each body
        // on the field (an object with a Rigidbody2D) with its x; "*" where it changed since the
        // last screen, "-" for one gone; then the errors the game raised meanwhile.
        public static string Screen()
        {
            var now = new Dictionary<string, string>();
            var output = new StringBuilder();
            foreach (KeyValuePair<string, GameObject> o in Objects())
            {
                // Hidden objects are left out, so hiding a panel lists its texts with "-".
                if (!o.Value.activeInHierarchy) continue;
                Text text = o.Value.GetComponent<Text>();
                Slider slider = o.Value.GetComponent<Slider>();
                // Text takes priority over Slider, and Slider over body. Newlines are escaped so
                // each entry stays on one line.
                if (text != null && text.enabled) now[o.Key] = text.text.Replace("\n", "\\n");
                else if (slider != null) now[o.Key] = Number(slider.value) + "/" + Number(slider.maxValue);
                else if (o.Value.GetComponent<Rigidbody2D>() != null) now[o.Key] = "x " + Number(o.Value.transform.position.x);
                else continue;
                string mark = shown.TryGetValue(o.Key, out string before) && before == now[o.Key] ? "  " : "* ";
                output.Append(mark + o.Key + ": " + now[o.Key] + "\n");
            }
            if (BannerView.views.Any(v => v.visible)) now["Ad/Banner"] = "showing";
            // "shown" appears only on the first screen after the count changes.
            if (InterstitialAd.shown != interstitials) now["Ad/Interstitial"] = "shown";
            interstitials = InterstitialAd.shown;
            // Ad values do not change while present, so they carry "*" only on the screen where
            // they appear.
            foreach (string ad in now.Keys.Where(k => k.StartsWith("Ad/"))) output.Append((shown.ContainsKey(ad) ? "  " : "* ") + ad + ": " + now[ad] + "\n");
            foreach (string gone in shown.Keys.Where(k => !now.ContainsKey(k))) output.Append("- " + gone + "\n");
            foreach (string error in Engine.errors) output.Append("! " + error + "\n");
            // Errors are cleared so each one is listed only once.
            Engine.errors.Clear();
            // Ad keys are kept too, so a banner that goes away is listed with "-".
            shown = now;
            return output.ToString();
        }

        /// <summary>
        /// One decimal at most: 3 prints "3" and 2.46 prints "2.5".
        /// </summary>
        static string Number(float value) { return value.ToString("0.#", CultureInfo.InvariantCulture); }
    }
}
