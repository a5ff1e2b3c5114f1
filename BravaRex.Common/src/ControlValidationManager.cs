/*
 * Collects control validation errors in one process-wide list, from ready results or from an id,
 * error type and description, and Clear empties it. All three writers share one lock, but reads
 * through ValidationResults take none.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace BravaRex.Common
{
    public static class ControlValidationManager
    {
        private static object resultLock;

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Can't statically initialize a property")]
        static ControlValidationManager()
        {
            // The static constructor sets the lock before any Add or Clear call can use it.
            resultLock = new object();
            ValidationResults = new List<ControlValidationResult>();
        }

        public static List<ControlValidationResult> ValidationResults
        {
            get;
            // Only the constructor assigns the list, so a caller's reference stays valid across
            // later adds and clears.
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
