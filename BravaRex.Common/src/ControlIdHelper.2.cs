using BravaRex.XmpCommon;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace BravaRex.Common
{
    public static class XmpControlsExtensions
    {
        /// <summary>
        /// Matches exact values only, so a flag combination is a voltage setting only if it is
        /// listed here.
        /// </summary>
        public static bool IsVoltage(this XmpControls xmpType)
        {
            switch (xmpType)
            {
                case XmpControls.PreVoltage:
                case XmpControls.SoftVoltage:
                case XmpControls.Memory_N_Voltage:
                        // A value combining all four voltage flags also counts as voltage; any
                        // other combination, including one with a single extra flag, falls to
                        // default and returns false.
                        case (XmpControls.Memory_N_Voltage | XmpControls.Core | XmpControls.SoftVoltage | XmpControls.PreVoltage):
                            return true;
                default:
                    break;
            }

            return false;
        }
    }

    public static class ControlValidationManager
    {
        private static object resultLock;

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Can't statically initialize a property")]
        static ControlValidationManager()
        {
            // The lock object must exist before any Add, AddResult or Clear runs, so it is created
            // together with the list.
            resultLock = new object();
            ValidationResults = new List<ControlValidationResult>();
        }

        /// <summary>
        /// The getter hands out the list itself, so reads and enumeration outside this class take
        /// no lock and can race with Add or Clear.
        /// </summary>
        public static List<ControlValidationResult> ValidationResults
        {
            get;
            private set;
        }

        public static void AddResult(ControlValidationResult result)
        {
            lock (resultLock)
            {
                ValidationResults.Add(result);
            }
        }

        public static void Add(uint controlId, ValidationErrorType errType, string description)
        {
            lock (resultLock)
            {
                ControlValidationResult validationResult = new ControlValidationResult
                {
                    Id = controlId,
                    Error = errType,
                    Description = description
                };
                ValidationResults.Add(validationResult);
            }
        }

        public static void Clear()
        {
            lock (resultLock)
            {
                ValidationResults.Clear();
            }
        }
    }
}
