using System;
using System.Configuration;
using System.Reflection;

// Mono's configuration system is not safe when test classes read and open configuration files at
// the same time (a class then sees no settings): the classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    sealed class ModuleInitializerAttribute : Attribute { }
}

namespace Evnevo.Tests
{
    // Under Mono the first use of System.Web (HttpUtility, which several parts use to build their
    // query strings) replaces ConfigurationManager's configuration system with System.Web's, which
    // reads no appSettings or sections from the test assembly's .config. Every test class runs in one
    // AppDomain, so a test reading its settings failed whenever a class using HttpUtility ran first.
    // This makes that replacement happen once before any test and puts the client system back.
    static class MonoConfigSystem
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init()
        {
            if (Type.GetType("Mono.Runtime") == null) return;
            var field = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            if (field == null) return;
            var clientSystem = field.GetValue(null);
            System.Web.HttpUtility.UrlEncode("a b");
            field.SetValue(null, clientSystem);
        }
    }
}
