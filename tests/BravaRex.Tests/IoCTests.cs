/*
 * Tests IoC singleton resolution, named multi-registration, and UnityInitialization calling
 * attributed methods with configuration parameters. The small types at the top serve only as
 * registration and resolution targets.
 */
using System.Collections.Generic;
using System.Linq;
using BravaRex.Common;
using Xunit;

namespace BravaRex.Tests
{
    public interface ICounter
    {
    }

    public class Counter : ICounter
    {
    }

    public interface IPlugin
    {
    }

    public class FirstPlugin : IPlugin
    {
    }

    public class SecondPlugin : IPlugin
    {
    }

    public interface IUnregistered
    {
    }

    public class UnbuildablePlugin : IPlugin
    {
        /// <summary>
        /// Needs IUnregistered, which no test registers, so the container cannot build this type.
        /// </summary>
        public UnbuildablePlugin(IUnregistered dependency)
        {
        }
    }

    /// <summary>
    /// Calls is shared static state, so each test clears it before calling Initialize.
    /// </summary>
    [InitializationFixture]
    public static class InitializationFixture
    {
        public static List<string> Calls { get; } = new List<string>();

        [InitializationMethod]
        public static void Greet(string greeting)
        {
            Calls.Add("Greet " + greeting);
        }

        [InitializationMethod]
        public static void Count(int count)
        {
            Calls.Add("Count " + count);
        }

        /// <summary>
        /// No parameter named missing is ever supplied, so Initialize is expected to skip this
        /// method.
        /// </summary>
        [InitializationMethod]
        public static void NeedsMissing(string missing)
        {
            Calls.Add("NeedsMissing");
        }
    }

    public class IoCTests
    {
        [Fact]
        public void Singleton_ResolvesToOneInstance()
        {
            IoC.RegisterSingleton<ICounter, Counter>();

            Assert.Same(IoC.Resolve<ICounter>(), IoC.Resolve<ICounter>());
        }

        [Fact]
        public void TryResolveAll_SkipsARegistrationThatCannotBeBuilt()
        {
            IoC.RegisterType<IPlugin, FirstPlugin>("first");
            // Named registrations let three implementations of one interface coexist, and the
            // broken one sits between the others to show that one failure does not stop the rest.
            IoC.RegisterType<IPlugin, UnbuildablePlugin>("broken");
            IoC.RegisterType<IPlugin, SecondPlugin>("second");

            var plugins = IoC.TryResolveAll<IPlugin>().Select(p => p.GetType()).ToList();

            Assert.Equal(2, plugins.Count);
            Assert.Contains(typeof(FirstPlugin), plugins);
            Assert.Contains(typeof(SecondPlugin), plugins);
        }
    }

    public class UnityInitializationTests
    {
        /// <summary>
        /// The test assembly's own name serves both as the library to scan and as a LibraryName on
        /// parameters.
        /// </summary>
        private static readonly string Library = typeof(UnityInitializationTests).Assembly.GetName().Name;

        [Fact]
        public void Initialize_RunsInitMethodsWithTheirParameters_AndSkipsThoseItCannotCall()
        {
            InitializationFixture.Calls.Clear();
            UnityInitialization.Initialize(new[] { Library }, new[]
            {
                new ConfigurationParameter { ParameterName = "greeting", ParameterValue = "anyone" },
                new ConfigurationParameter { LibraryName = Library, ParameterName = "greeting", ParameterValue = "tests" },
                new ConfigurationParameter { ParameterName = "count", ParameterValue = "not an int" },
            });

            // The parameter scoped to this library wins over the unscoped one, a string that
            // cannot become an int keeps Count from running, and NeedsMissing never runs.
            Assert.Equal(new[] { "Greet tests" }, InitializationFixture.Calls);

            InitializationFixture.Calls.Clear();
            UnityInitialization.Initialize(new[] { Library }, new[]
            {
                new ConfigurationParameter { LibraryName = "OtherLibrary", ParameterName = "greeting", ParameterValue = "other" },
                new ConfigurationParameter { ParameterName = "greeting", ParameterValue = "anyone" },
                new ConfigurationParameter { ParameterName = "count", ParameterValue = 3 },
            });

            // The parameter for another library is ignored, the unscoped one is used, and an int
            // value reaches Count; the calls are sorted because the test does not fix their order.
            Assert.Equal(new[] { "Count 3", "Greet anyone" }, InitializationFixture.Calls.OrderBy(c => c));
        }
    }
}
