// Stand-in for Unity's Java bridge (AndroidJavaObject, AndroidJavaClass) and the Android device
// behind it, for the calls that the project makes: android.content.Intent, the UnityPlayer's current
// activity and its package manager, and android.net.Uri. startActivity prints the intent, as the
// share sheet would receive it; only the app itself is installed.
using System;
using System.Collections.Generic;

namespace UnityEngine {

    public class AndroidJavaObject {
        protected readonly string className;
        private readonly string text;
        private string action, type;
        private readonly List<string> extras = new List<string>();

        /// <summary>
        /// Arguments after the first are kept only as the printed text, whereas Unity passes them
        /// all to the Java constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) {
            this.className = className;
            text = args.Length > 0 ? args[0].ToString() : className;
        }

        public void Call(string methodName, params object[] args) {
            Call<object>(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args) {
            switch (className + "." + methodName) {
                case "android.content.Intent.setAction":
                    action = (string)args[0];
                    return (T)(object)this;
                case "android.content.Intent.setType":
                    type = (string)args[0];
                    return (T)(object)this;
                case "android.content.Intent.putExtra":
                    extras.Add(args[0] + "=" + args[1]);
                    return (T)(object)this;
                case "android.app.Activity.startActivity":
                    Console.WriteLine("startActivity " + args[0]);
                    return default(T);
                case "android.app.Activity.getPackageManager":
                    return (T)(object)new AndroidJavaObject("android.content.pm.PackageManager");
                case "android.content.pm.PackageManager.getLaunchIntentForPackage":
                    return (string)args[0] == Application.identifier ? (T)(object)new AndroidJavaObject("android.content.Intent") : default(T);
            }
            // Unity throws AndroidJavaException for a Java method it can't find; this stub throws
            // a plain Exception that only names the Java error.
            throw new Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
        }

        public override string ToString() {
            return action == null ? text : "Intent { act=" + action + " typ=" + type + " " + string.Join(" ", extras) + " }";
        }
    }

    public class AndroidJavaClass : AndroidJavaObject {
        public AndroidJavaClass(string className) : base(className) {
        }

        public T GetStatic<T>(string fieldName) {
            switch (className + "." + fieldName) {
                case "android.content.Intent.ACTION_SEND":
                    return (T)(object)"android.intent.action.SEND";
                case "android.content.Intent.EXTRA_TEXT":
                case "android.content.Intent.EXTRA_STREAM":
                case "android.content.Intent.EXTRA_SUBJECT":
                    return (T)(object)("android.intent.extra." + fieldName.Substring(6));
                case "com.unity3d.player.UnityPlayer.currentActivity":
                    return (T)(object)new AndroidJavaObject("android.app.Activity");
            }
            throw new Exception("java.lang.NoSuchFieldError: " + className + "." + fieldName);
        }

        public T CallStatic<T>(string methodName, params object[] args) {
            if (className + "." + methodName == "android.net.Uri.parse") {
                return (T)(object)new AndroidJavaObject("android.net.Uri", args[0]);
            }
            throw new Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
        }
    }
}
