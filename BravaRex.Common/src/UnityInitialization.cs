namespace BravaRex.Common
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Implements support for unity initialization of the backend drivers via the init
    /// attributes
    /// </summary>
    public static class UnityInitialization
    {
        /// <summary>
        /// Init a system/platform based on a list of libraries
        /// </summary>
        /// <param name="libraryList">The list of libraries</param>
        /// <remarks>For configurationless initiaization</remarks>
        public static void Initialize(IEnumerable<string> libraryList)
        {
            // An empty configuration means any init method that takes parameters fails argument
            // checks and is skipped with a warning.
            Initialize(libraryList, new ConfigurationParameter[0]);
        }

        /// <summary>
        /// Init a system/platform based on a list of libraries
        /// </summary>
        /// <param name="libraryList">The list of libraries</param>
        /// <param name="configuration">Configuration values for initialization</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0",
            Justification = "Covered by assertion")]
        public static void Initialize(IEnumerable<string> libraryList, IEnumerable<ConfigurationParameter> configuration)
        {
            Contract.Assert(libraryList != null, "libraryList parameter must not be null");
            Contract.Assert(configuration != null, "configuration parameter must not be null");

            // For each of the library names in the list
            // Check to see if any of the Reflection.Types has our marker attribute
            // on the class
            foreach (string libraryName in libraryList)
            {
                try
                {
                    Log.LogImportant("Attempting to perform Unity Initialization against Library {0}", libraryName);
                    // A failure to load one library is logged and the loop moves on, so one bad
                    // library never stops the rest.
                    var library = Assembly.Load(libraryName);

                    Type[] reflectionTypes = library.GetTypes();
                    // Only classes carrying InitializationFixtureAttribute directly are used, as
                    // inherited attributes are not looked up.
                    foreach (var reflectionType in reflectionTypes.Where(v => v.IsClass && v.GetCustomAttributes(false).Contains(v2 => v2 is InitializationFixtureAttribute)))
                    {
                        InvokeInitMethodOnType(libraryName, reflectionType, configuration);
                    }
                }
                catch (Exception ex)
                {
                    Log.LogWarning("Unity initialization against library {0} failed.", libraryName);
                    Log.LogWarning(ex);
                    // A type-load failure hides its real cause in LoaderExceptions, so each one is
                    // logged.
                    if (ex is ReflectionTypeLoadException reflectionTypeLoadException)
                    {
                        foreach (Exception inner in reflectionTypeLoadException.LoaderExceptions)
                        {
                            Log.LogError("LOADER EXCEPTION:");
                            Log.LogError(inner);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Invoke any InitializationMethods that are defined on a given type
        /// </summary>
        /// <param name="libraryName">Library where the methods are being invoked</param>
        /// <param name="reflectionType">Type of the item we're initing</param>
        /// <param name="configuration">Configuration to use</param>
        internal static void InvokeInitMethodOnType(string libraryName, Type reflectionType, IEnumerable<ConfigurationParameter> configuration)
        {
            // Find all the methods we know to invoke, keep in mind that this needs to be public at this point to work correctly.
            IEnumerable<MethodInfo> initMethods = reflectionType.GetMethods().Where(v => v.GetCustomAttributes(false).Contains(u => u is InitializationMethodAttribute) && v.IsStatic);
            foreach (MethodInfo method in initMethods)
            {
                try
                {
                    Log.LogImportant("Handling Unity Intialization for {0}->{1}->{2}", libraryName, reflectionType.Name, method.Name);

                    // Create in the arguments if we don't have them
                    object[] parameters = GenerateArguments(libraryName, method, configuration);

                    // Actually invoke the call
                    reflectionType.InvokeMember(method.Name, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static, null, null, parameters);
                }
                catch (Exception ex)
                {
                    Log.LogWarning("Unity initialization failed for {0}->{1}->{2}", libraryName, reflectionType.Name, method.Name);
                    Log.LogWarning(ex);
                }
            }
        }

        /// <summary>
        /// Generate the matching set of arguments
        /// </summary>
        /// <param name="libraryName">Library where the methods are being invoked</param>
        /// <param name="methodInfo">Information about the method</param>
        /// <param name="configuration">List of configuration params</param>
        /// <returns>On success the arguments, on failure an exception</returns>
        internal static object[] GenerateArguments(string libraryName, MethodInfo methodInfo, IEnumerable<ConfigurationParameter> configuration)
        {
            ParameterInfo[] parameterInfos = methodInfo.GetParameters();
            object[] parameters = null;
            if (parameterInfos.Length > 0)
            {
                parameters = new object[parameterInfos.Length];
                Log.LogInformation("Validating arguments for library init call for {0}", methodInfo.Name);
                int i = 0;
                foreach (var parameter in parameterInfos)
                {
                    // First try to find exact match
                    var configurationValue = configuration.FirstOrDefault(v => v.LibraryName == libraryName && v.ParameterName == parameter.Name);
                    if (configurationValue == null)
                    {
                        // See if we can find the non-exact match
                        configurationValue = configuration.FirstOrDefault(v => string.IsNullOrEmpty(v.LibraryName) && v.ParameterName == parameter.Name);
                    }

                    if (configurationValue == null)
                    {
                        string message = string.Format("Library {0} requires the parameter {1} to be defined", libraryName, parameter.Name);
                        Log.LogWarning("Argument validation failed: {0}", message);
                        throw new ArgumentException(message, parameter.Name);
                    }

                    //////////
                    // Verify the argument we got was what we expected and that it has a value of
                    // the right type
                    //
                    if (configurationValue.ParameterValue != null)
                    {
                        // Verify that passed object is the declared type
                        Type valueType = configurationValue.ParameterValue.GetType();
                        // Type must match exactly; a derived type, or an int passed for a long, is
                        // rejected.
                        if (valueType != parameter.ParameterType)
                        {
                            string message = string.Format("Library {0} requires the parameter {1} to be of type {2}. The type passed was {3}", libraryName, parameter.Name, parameter.ParameterType, valueType);
                            Log.LogWarning("Argument validation failed: {0}", message);
                            throw new ArgumentException(message, parameter.Name);
                        }
                    }
                    else
                    {
                        // Verify that we don't have an incorrect null value
                        if (parameter.ParameterType.IsValueType)
                        {
                            string message = string.Format("Library {0} requires the parameter {1} to be a value type of {2}. A null value was passed.", libraryName, parameter.Name, parameter.ParameterType);
                            Log.LogWarning("Argument validation failed: {0}", message);
                            throw new ArgumentException(message, parameter.Name);
                        }
                    }

                    parameters[i] = configurationValue.ParameterValue;
                    ++i;
                }
            }

            // A method with no parameters gets null, which InvokeMember accepts as no arguments.
            return parameters;
        }
    }
}
