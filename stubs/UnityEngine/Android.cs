// Stand-in for the device's Java bridge (AndroidJavaClass, AndroidJavaObject, AndroidJavaRunnable):
// enough for a toast, whose show prints its text; runOnUiThread runs the runnable at once.
using System;
using System.Linq;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        readonly string className;
        readonly object[] args;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        /// <summary>
        /// An int field reads as 0 and any other as a new object named after the field; Unity reads
        /// the Java field's value.
        /// </summary>
        public T GetStatic<T>(string fieldName) => typeof(T) == typeof(int) ? default : (T)(object)new AndroidJavaObject(fieldName);

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "runOnUiThread") ((AndroidJavaRunnable)args[0])();
            if (methodName == "show") Console.WriteLine("toast " + this.args.OfType<AndroidJavaObject>().First(a => a.className == "java.lang.String").args[0]);
        }

        public T Call<T>(string methodName, params object[] args) => (T)(object)new AndroidJavaObject(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => (T)(object)new AndroidJavaObject(className + "." + methodName, args);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
