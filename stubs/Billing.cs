// Stand-in for the billing bridge that the menu reaches through Unity's AndroidJavaObject, and for
// GLOBE.IS_CREATE and the component tter of the ad/billing SDK. The bridge records each call and
// grants nothing: every purchase stays unpaid.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Each static call made, as "class.method".</summary>
        public static readonly List<string> calls = new List<string>();
        readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public void CallStatic(string methodName) => calls.Add(className + "." + methodName);
    }
}

public static class GLOBE
{
    public static int IS_CREATE;
}

public class tter : UnityEngine.MonoBehaviour { }
