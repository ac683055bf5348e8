// Stand-in for Unity's Java bridge: there is no Java VM; the locale calls the game makes are answered from the machine's culture.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }

        public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName); }

        public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName); }

        public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName); }

        T Answer<T>(string p_Member)
        {
            object answer;
            switch (p_Member)
            {
                case "currentActivity": answer = new AndroidJavaObject("android.app.Activity"); break;
                case "getDefault": answer = new AndroidJavaObject("java.util.Locale"); break;
                case "getCountry": answer = Country(); break;
                case "getLanguage": answer = CultureInfo.CurrentCulture.TwoLetterISOLanguageName; break;
                default: throw new InvalidOperationException("No Java method " + m_ClassName + "." + p_Member + " in this player.");
            }
            return (T)answer;
        }

        static string Country()
        {
            try
            {
                return RegionInfo.CurrentRegion.TwoLetterISORegionName;
            }
            catch (ArgumentException)
            {
                return string.Empty;
            }
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
