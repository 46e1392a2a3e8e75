// Stand-in for the Ninject.Web.Common package, which no registry here serves:
// the members that App_Start/NinjectWebCommon.cs calls, written from how it calls them.
using System;
using System.Web;
using Ninject.Activation.Caching;

namespace Ninject.Web.Common
{
    public class Bootstrapper
    {
        private static IKernel kernel;

        public IKernel Kernel
        {
            get { return kernel; }
        }

        public void Initialize(Func<IKernel> createKernelCallback)
        {
            kernel = createKernelCallback();
        }

        public void ShutDown()
        {
            if (kernel != null)
            {
                kernel.Dispose();
                kernel = null;
            }
        }
    }

    // Initialises, for each HttpApplication, every IHttpModule bound in the kernel.
    public class NinjectHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
            foreach (var module in new Bootstrapper().Kernel.GetAll<IHttpModule>())
            {
                module.Init(context);
            }
        }

        public void Dispose()
        {
        }
    }

    // Injects the application from the kernel.
    public class HttpApplicationInitializationHttpModule : IHttpModule
    {
        private readonly Func<IKernel> lazyKernel;

        public HttpApplicationInitializationHttpModule(Func<IKernel> lazyKernel)
        {
            this.lazyKernel = lazyKernel;
        }

        public void Init(HttpApplication context)
        {
            lazyKernel().Inject(context);
        }

        public void Dispose()
        {
        }
    }

    // Releases the kernel's objects scoped to a request when that request ends.
    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
            context.EndRequest += (sender, e) => new Bootstrapper().Kernel.Components.Get<ICache>().Clear(HttpContext.Current);
        }

        public void Dispose()
        {
        }
    }
}
