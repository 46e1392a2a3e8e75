// Stand-in for the WebActivatorEx package, which no registry here serves: System.Web runs
// ActivationManager.Run before the application starts; it calls the start methods that this
// assembly's attributes name, and the shutdown methods when the application ends.
using System;
using System.Reflection;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    public abstract class BaseActivationMethodAttribute : Attribute
    {
        private readonly Type type;
        private readonly string methodName;

        protected BaseActivationMethodAttribute(Type type, string methodName)
        {
            this.type = type;
            this.methodName = methodName;
        }

        public void InvokeMethod()
        {
            type.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class PreApplicationStartMethodAttribute : BaseActivationMethodAttribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName) : base(type, methodName) { }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ApplicationShutdownMethodAttribute : BaseActivationMethodAttribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName) : base(type, methodName) { }
    }

    public static class ActivationManager
    {
        public static void Run()
        {
            InvokeMethods<PreApplicationStartMethodAttribute>();
            AppDomain.CurrentDomain.DomainUnload += (sender, e) => InvokeMethods<ApplicationShutdownMethodAttribute>();
        }

        private static void InvokeMethods<T>() where T : BaseActivationMethodAttribute
        {
            // This stub reads only the attributes on its own assembly, whereas WebActivatorEx
            // scans every assembly in the application's bin folder.
            foreach (T attribute in typeof(ActivationManager).Assembly.GetCustomAttributes(typeof(T), false))
            {
                attribute.InvokeMethod();
            }
        }
    }
}
