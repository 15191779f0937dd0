/*
 * Parameter-validation attributes that PowerShell runs on a bound argument before the cmdlet gets
 * it; each rejects a value by throwing ValidationMetadataException. ParameterValues unwraps any
 * nesting of arrays, so one attribute handles a scalar, a flat array or a jagged array alike. The
 * range, set and IPv4 checks walk the leaves, and the length check looks at the innermost arrays.
 * An empty array has no leaves, so the leaf checks pass it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;

namespace DRARORO.iLO.Common
{
    /// <summary>
    /// Checks of the values of the cmdlets' per-target array parameters: each check applies to every
    /// innermost value (or innermost array) of the bound value.
    /// </summary>
    internal static class ParameterValues
    {
        /// <summary>
        /// A string is one leaf even though it is enumerable, and null comes back as a single null
        /// leaf. Example: new object[] { new[] { 1, 2 }, 3 } yields 1, 2, 3.
        /// </summary>
        internal static IEnumerable<object> Leaves(object value)
        {
            var items = value as IEnumerable;
            if (value is string || items == null)
            {
                return new[] { value };
            }
            return items.Cast<object>().SelectMany(Leaves);
        }

        /// <summary>
        /// Only IList values count as arrays, so scalars and strings give none. Example: [[a, b],
        /// [c]] gives [a, b] and [c], a flat [a, b, c] gives itself, and an empty list also gives
        /// itself.
        /// </summary>
        internal static IEnumerable<IList> InnermostArrays(object value)
        {
            var items = value as IList;
            if (value is string || items == null)
            {
                return Enumerable.Empty<IList>();
            }
            var inner = items.Cast<object>().SelectMany(InnermostArrays).ToList();
            return inner.Count > 0 || items.Cast<object>().Any(item => item is IList && !(item is string)) ? inner : new List<IList> { items };
        }

        /// <summary>
        /// Null is not an address. Utility.IsIPv4 also requires exactly three dots, so a short form
        /// such as "10.1", which IPAddress accepts, fails.
        /// </summary>
        internal static bool IsIPv4(object value)
        {
            return value != null && Utility.IsIPv4(value.ToString());
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ValidateCustomRangeAttribute : ValidateArgumentsAttribute
    {
        readonly int minimum;
        readonly int maximum;

        public ValidateCustomRangeAttribute(int minimum, int maximum)
        {
            this.minimum = minimum;
            this.maximum = maximum;
        }

        protected override void Validate(object arguments, EngineIntrinsics engineIntrinsics)
        {
            foreach (var value in ParameterValues.Leaves(arguments))
            {
                // Convert.ToInt32 accepts numeric strings and turns a null leaf into 0. Text that
                // is not a number throws FormatException instead of the range message. Example:
                // with bounds 1 and 4, the value 5 fails and 4 passes.
                int number = Convert.ToInt32(value);
                if (number < minimum || number > maximum)
                {
                    throw new ValidationMetadataException(string.Format(ResourceStringHandler.GetString("MSG_CUSTOM_VALIDATE_RANGE_NOT_FOUND_ERROR_MESSAGE"), value, minimum, maximum));
                }
            }
        }
    }

    /// <summary>
    /// A route's slot number, within the slots the controller has.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class ValidateStaticIndexAttribute : ValidateCustomRangeAttribute
    {
        /// <summary>
        /// Only the inherited inclusive range check runs.
        /// </summary>
        public ValidateStaticIndexAttribute(int minimum, int maximum) : base(minimum, maximum)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class ValidateCustomArrayLengthAttribute : ValidateArgumentsAttribute
    {
        readonly int length;

        public ValidateCustomArrayLengthAttribute(int length)
        {
            this.length = length;
        }

        protected override void Validate(object arguments, EngineIntrinsics engineIntrinsics)
        {
            // Example: with length 2, [[a, b], [c, d, e]] fails on its second array. A scalar
            // argument yields no arrays and passes.
            if (ParameterValues.InnermostArrays(arguments).Any(array => array.Count > length))
            {
                throw new ValidationMetadataException(string.Format("An array must have at most {0} elements.", length));
            }
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class ValidateCustomJaggedArraySetAttribute : ValidateArgumentsAttribute
    {
        readonly string[] set;

        public ValidateCustomJaggedArraySetAttribute(string[] set)
        {
            this.set = set;
        }

        protected override void Validate(object arguments, EngineIntrinsics engineIntrinsics)
        {
            foreach (var value in ParameterValues.Leaves(arguments))
            {
                // Case is ignored, so "true" matches "True". Convert.ToString turns a null leaf
                // into an empty string.
                if (!set.Contains(Convert.ToString(value), StringComparer.OrdinalIgnoreCase))
                {
                    throw new ValidationMetadataException(string.Format(ResourceStringHandler.GetString("MSG_CUSTOM_VALIDATE_SET_NOT_FOUND_ERROR_MESSAGE"), value, string.Join(", ", set)));
                }
            }
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class ValidateIPv4Attribute : ValidateArgumentsAttribute
    {
        protected override void Validate(object arguments, EngineIntrinsics engineIntrinsics)
        {
            // All is true when there are no leaves.
            if (!ParameterValues.Leaves(arguments).All(ParameterValues.IsIPv4))
            {
                throw new ValidationMetadataException(ResourceStringHandler.GetString("MSG_CUSTOM_VALIDATE_SET_IPv4_NOT_FOUND_ERROR_MESSAGE"));
            }
        }
    }

    /// <summary>
    /// Lists of IPv4 addresses, where an empty entry leaves its position unset.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class ValidateJaggedArrayIPv4SetAttribute : ValidateArgumentsAttribute
    {
        protected override void Validate(object arguments, EngineIntrinsics engineIntrinsics)
        {
            // Null and empty leaves skip the address check.
            if (!ParameterValues.Leaves(arguments).All(value => string.IsNullOrEmpty(Convert.ToString(value)) || ParameterValues.IsIPv4(value)))
            {
                throw new ValidationMetadataException(ResourceStringHandler.GetString("MSG_CUSTOM_VALIDATE_SET_IPv4_NOT_FOUND_ERROR_MESSAGE"));
            }
        }
    }
}
