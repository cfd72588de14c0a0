/*
 * Copies values between a device-object element collection and ValueRef arrays.
 * SetDataElementValues applies each ValueRef to the child with the same Identifier.
 * GetDataElementValues reads every child into a ValueRef, and SetEnumerationValue resolves an
 * enumeration choice by identifier. DataElement calls these inside its own Invoke, so the methods
 * here do no marshalling of their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.DeviceObject;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Parameter;

namespace Zallevia.FunctionTool.ElreViaService.Parameter
{
    internal static class DataElementHelper
    {
        /// <summary>
        /// Entries are applied in array order with no rollback, so an exception on one entry leaves
        /// earlier entries already written. Null fields are skipped. For { Identifier = "x",
        /// MinValue = "0", Value = "5" } it calls SetMinValue("0") and then assigns Value "5",
        /// leaving the default and maximum untouched.
        /// </summary>
        public static void SetDataElementValues(this IDataElementCollection elements, ValueRef[] values)
        {
            foreach (var value in values)
            {
                var element = elements[value.Identifier];
                // Limits are written only when the child supports IDataElement7; otherwise they
                // are skipped without error.
                if (element is IDataElement7 dataElement7)
                {
                    if (value.DefaultValue != null)
                    {
                        dataElement7.SetDefaultValue(value.DefaultValue);
                    }

                    if (value.MinValue != null)
                    {
                        dataElement7.SetMinValue(value.MinValue);
                    }

                    if (value.MaxValue != null)
                    {
                        dataElement7.SetMaxValue(value.MaxValue);
                    }
                }

                // The enumeration choice and the plain value come after the limits, and Value is
                // written last.
                if (value.EnumerationValue != null)
                {
                    element.SetEnumerationValue(value.EnumerationValue.Value);
                }

                if (value.Value != null)
                {
                    element.Value = value.Value;
                }
            }
        }

        public static void SetEnumerationValue(this IDataElement dataElement, EnumerationValue enumerationValue)
        {
            switch (dataElement)
            {
                case IEnumerationDataElement enumDataElement:
                    // Takes the first of the element's own values whose Identifier matches. The
                    // stored object is therefore the element's instance, not the contract value
                    // passed in.
                    var dataElementEnumerationValue = enumDataElement.EnumerationValues.FirstOrDefault(item =>
                        item.Identifier == enumerationValue.Identifier);
                    if (dataElementEnumerationValue != null)
                    {
                        dataElement.EnumerationValue = dataElementEnumerationValue;
                    }
                    else
                    {
                        throw new InvalidOperationException($"Invalid enumeration value {enumerationValue.Identifier}");
                    }
                    break;
                default:
                    throw new InvalidOperationException("Data element is not an enum type!");
            }
        }

        public static ValueRef[] GetDataElementValues(this IDataElementCollection elements)
        {
            var valueRefs = new List<ValueRef>();
            // OfType skips any collection entry that is not an IDataElement.
            foreach (IDataElement elementTmp in elements.OfType<IDataElement>())
            {
                var valueRef = new ValueRef()
                {
                    Identifier = elementTmp.Identifier,
                    DefaultValue = elementTmp.DefaultValue,
                    MinValue = elementTmp.MinValue,
                    MaxValue = elementTmp.MaxValue,
                };
                // EnumerationValue stays null for non-enumeration children, while Value is read
                // for every child.
                if (elementTmp.IsEnumeration)
                {
                    valueRef.EnumerationValue = elementTmp.EnumerationValue.Wrap();
                }
                    
                valueRef.Value = elementTmp.Value;
                valueRefs.Add(valueRef);
            }
            return valueRefs.ToArray();
        }
    }
}
