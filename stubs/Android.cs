// Plain stand-in for the Android side that Service.cs calls through AndroidJavaClass: one activity
// that records every call and answers some of them to "Main Camera" with SendMessage at the start of
// the next frame, as the Android side's messages arrive. Pay, ads and comments answer unpaid and not
// done; only a test's own call may change an answer. The settings (UI type, buttons, ad level)
// answer what the host set, and nothing before that.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        static readonly AndroidJavaObject activity = new AndroidJavaObject();

        static readonly Dictionary<string, string> callbacks = new Dictionary<string, string>
        {
            { "SDKPay", "GetPayCallback" }, { "show_Inter_Video_Ad", "GetVideoCallback" }, { "show_Cm_Dialog", "GetCmCallback" },
            { "check_Budan_Now", "GetBudanCallback" }, { "get_UI_Type", "GetUIType" }, { "get_Show_Video_Button", "GetValueOfVideoCallback" },
            { "get_Show_Cm_Button", "GetValueOfCommentCallback" }, { "get_NoTest_BL", "GetPercentCallback" }, { "get_Show_Ad_Level", "GetShowAdsLevel" },
        };

        /// <summary>Every call that reached the activity, as "method(arg, arg)".</summary>
        public static readonly List<string> Calls = new List<string>();

        /// <summary>The answer each method gives, by method name.</summary>
        public static readonly Dictionary<string, string> Answers = new Dictionary<string, string>();

        static readonly List<(string callback, string answer)> pending = new List<(string, string)>();

        internal static void Reset()
        {
            Calls.Clear();
            pending.Clear();
            Answers.Clear();
            Answers["SDKPay"] = "false";
            Answers["show_Inter_Video_Ad"] = "false";
            Answers["show_Cm_Dialog"] = "false";
            Answers["check_Budan_Now"] = "0";
        }

        static AndroidJavaObject() { Reset(); }

        public T GetStatic<T>(string fieldName) { return (T)(object)activity; }

        public void Call(string methodName, params object[] args)
        {
            Calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            if (callbacks.TryGetValue(methodName, out string callback) && Answers.TryGetValue(methodName, out string answer))
                pending.Add((callback, answer));
        }

        /// <summary>Sends the answers of the calls made before this frame.</summary>
        internal static void Deliver()
        {
            var due = pending.ToList();
            pending.Clear();
            foreach (var (callback, answer) in due)
                GameObject.Find("Main Camera")?.SendMessage(callback, answer);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
