// Stand-in for Unity's Java bridge and an Android device (not rebuilt): AndroidJavaClass and
// AndroidJavaObject reach, by reflection, the plain device classes below, whose installed
// packages the host sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        object mTarget;
        Type mType;

        internal AndroidJavaObject(object target, Type type)
        {
            mTarget = target;
            mType = type;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Wrap<T>(mType.GetMethod(methodName).Invoke(mTarget, args));
        }

        public T Get<T>(string fieldName)
        {
            return Wrap<T>(mType.GetField(fieldName).GetValue(mTarget));
        }

        // Releases the reference; a call after this fails
        public void Dispose()
        {
            mTarget = null;
        }

        static T Wrap<T>(object value)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(value, value.GetType()) : (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null, typeof(AndroidJavaClass).Assembly.GetType(className))
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return Get<T>(fieldName);
        }
    }
}

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static Activity currentActivity = new Activity();
    }

    public class Activity
    {
        public PackageManager packageManager = new PackageManager();

        public PackageManager getPackageManager()
        {
            return packageManager;
        }
    }

    public class PackageManager
    {
        public PackageList installed = new PackageList();

        public PackageList getInstalledPackages(int flags)
        {
            return installed;
        }
    }

    public class PackageList : List<PackageInfo>
    {
        public int size()
        {
            return Count;
        }

        public PackageInfo get(int index)
        {
            return this[index];
        }
    }

    public class PackageInfo
    {
        public string packageName;
    }
}
