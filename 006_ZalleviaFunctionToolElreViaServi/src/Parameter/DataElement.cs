/*
 * Adapts a device-object data element to the ICdsDataElement2 contract. Nearly every read and
 * write is forwarded to the wrapped InnerObject through ElreVia.Singleton.Invoke at normal
 * dispatcher priority. Some members exist only on later interface versions (IDataElement2, 4, 5,
 * 7, 10, 11 or 12). For these, the code tests the inner object's type first and throws
 * OperationNotSupported when it lacks that version. Child elements and enumeration values are
 * turned into contract objects by the Wrap extensions, and bulk value transfer is delegated to
 * DataElementHelper. A few simple getters read InnerObject directly without Invoke, and two
 * position ids are held only on this wrapper.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using _3S.ElreVia.DeviceObject;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Parameter;
using JetBrains.Annotations;

namespace Zallevia.FunctionTool.ElreViaService.Parameter
{
    /// <summary>
    /// Wraps one IDataElement. The Parameter subclass reuses all of these members for parameters
    /// and narrows InnerObject to IParameter.
    /// </summary>
    internal class DataElement : Wrapper<IDataElement>, ICdsDataElement2
    {
        public DataElement(IDataElement dataElement) : base(dataElement)
        {
        }

        /// <summary>
        /// Virtual so that Parameter can override it. The getter reads InnerObject directly, while
        /// the setter goes through Invoke.
        /// </summary>
        public virtual string Value
        {
            get => InnerObject.Value;
            set => ElreVia.Singleton.Invoke(() => InnerObject.Value = value, DispatcherPriority.Normal);
        }

        /// <summary>
        /// Looks up the child by identifier inside Invoke and wraps it. The result is null if the
        /// wrapper produced by Wrap does not implement ICdsDataElement2.
        /// </summary>
        public ICdsDataElement2 GetSubElement(string identifier)
        {
            return ElreVia.Singleton.Invoke(() => InnerObject[identifier].Wrap() as ICdsDataElement2,
                DispatcherPriority.Normal);
        }
        
        /// <summary>
        /// Writes several children in one Invoke call. Each ValueRef is matched to a child by
        /// Identifier, and only its non-null fields are applied, in the order
        /// DataElementHelper.SetDataElementValues uses.
        /// </summary>
        public void SetSubElementValues([NotNull] ValueRef[] values)
        {
            ElreVia.Singleton.Invoke(() => DataElementHelper.SetDataElementValues(InnerObject.SubElements, values),
                DispatcherPriority.Normal);
        }
        
        /// <summary>
        /// Returns one ValueRef per child, in collection order, all built inside a single Invoke.
        /// The array can be passed back to SetSubElementValues unchanged.
        /// </summary>
        public ValueRef[] GetSubElementValues()
        {
            return ElreVia.Singleton.Invoke(() => DataElementHelper.GetDataElementValues(InnerObject.SubElements),
                DispatcherPriority.Normal);
        }

        public virtual void SetDescription(StringRef description)
        {
            // The type test runs before Invoke is called, so an element without IDataElement7
            // throws without reaching the wrapped object.
            switch (InnerObject)
            {
                case IDataElement7 dataElement7:
                    ElreVia.Singleton.Invoke(() => dataElement7.SetDescription(description.Wrap()), DispatcherPriority.Normal);
                    break;
                default:
                    throw OperationNotSupported(nameof(SetDescription));
            }
        }

        /// <summary>
        /// Needs IDataElement4. GetBitSize below is on the base interface and so needs no type
        /// test.
        /// </summary>
        public long GetBitOffset()
        {
            switch (InnerObject)
            {
                case IDataElement4 dataElement4:
                    return ElreVia.Singleton.Invoke(() => dataElement4.GetBitOffset(),
                        DispatcherPriority.Normal);
                default:
                    throw OperationNotSupported(nameof(GetBitOffset));
            }
        }

        public long GetBitSize()
        {
            return ElreVia.Singleton.Invoke(() => InnerObject.GetBitSize(), DispatcherPriority.Normal);
        }

        public string GetTypeString()
        {
            return ElreVia.Singleton.Invoke(() => InnerObject.GetTypeString(), DispatcherPriority.Normal);
        }

        public string Identifier
        {
            get { return ElreVia.Singleton.Invoke(() => InnerObject.Identifier, DispatcherPriority.Normal); }
        }

        public bool HasBaseType
        {
            get
            {
                switch (InnerObject)
                {
                    case IDataElement2 dataElement2:
                        return ElreVia.Singleton.Invoke(() => dataElement2.HasBaseType, DispatcherPriority.Normal);
                    default:
                        throw OperationNotSupported(nameof(HasBaseType));
                }
            }
        }

        public bool HasSubelements
        {
            get { return ElreVia.Singleton.Invoke(() => InnerObject.HasSubElements, DispatcherPriority.Normal); }
        }

        /// <summary>
        /// ToArray runs inside the lambda, so the whole child collection is read and wrapped during
        /// the Invoke call rather than lazily afterwards. Children whose wrapper is not
        /// ICdsDataElement2 are dropped by OfType rather than returned as null.
        /// </summary>
        public IEnumerable<ICdsDataElement2> SubElements
        {
            get
            {
                return ElreVia.Singleton.Invoke(() => InnerObject.SubElements.Cast<IDataElement>()
                    .Select(se => se.Wrap())
                    .OfType<ICdsDataElement2>().ToArray(), DispatcherPriority.Normal);
            }
        }

        /// <summary>
        /// FilterFlags, IsRangeType, IsEnumeration, Description and Unit read InnerObject directly
        /// rather than through Invoke.
        /// </summary>
        public string[] FilterFlags => InnerObject.FilterFlags;

        public bool IsRangeType => InnerObject.IsRangeType;

        public bool IsUnion
        {
            get
            {
                switch (InnerObject)
                {
                    case IDataElement5 dataElement5:
                        return ElreVia.Singleton.Invoke(() => dataElement5.IsUnion, DispatcherPriority.Normal);
                    default:
                        throw OperationNotSupported(nameof(IsUnion));
                }
            }
        }

        /// <summary>
        /// Held only on this wrapper and never passed to InnerObject. It stays 0 until a caller
        /// sets it.
        /// </summary>
        public long LanguageModelPositionId { get; set; }

        // Indicates whether this data element is an enumeration type.
        public bool IsEnumeration => InnerObject.IsEnumeration;

        // The actual value of this data element in the enumeration. Is valid only if the
        // data element is an enumeration type.
        public EnumerationValue EnumerationValue
        {
            // Each read wraps the element's current IEnumerationValue into a new EnumerationValue.
            get => ElreVia.Singleton.Invoke(() => InnerObject.EnumerationValue.Wrap(), DispatcherPriority.Normal);
            // Matches by Identifier against the element's own values. It throws
            // InvalidOperationException when the element is not an enumeration or the identifier
            // is unknown. For example, setting a value with Identifier "B" on an element offering
            // A and B stores the element's own B object.
            set => ElreVia.Singleton.Invoke(() => InnerObject.SetEnumerationValue(value), DispatcherPriority.Normal);
        }

        public EnumerationValue[] EnumerationValues
        {
            get
            {
                return ElreVia.Singleton.Invoke(() =>
                {
                    // A non-enumeration element yields an empty array instead of throwing, unlike
                    // the EnumerationValue setter.
                    if (!(InnerObject is IEnumerationDataElement element)) return new EnumerationValue[0];
                    return element.EnumerationValues.Select(item => item.Wrap()).ToArray();
                }, DispatcherPriority.Normal);
            }
        }

        public string Description => InnerObject.Description;

        /// <summary>
        /// DescriptionDefault, UnitDefault and VisibleNameDefault need IDataElement11. The matching
        /// StringRef properties need IDataElement12 and convert their result into a contract
        /// StringRef.
        /// </summary>
        public string DescriptionDefault
        {
            get
            {
                switch (InnerObject)
                {
                    case IDataElement11 dataElement11:
                        return ElreVia.Singleton.Invoke(() => dataElement11.DescriptionDefault, DispatcherPriority.Normal);
                    default:
                        throw OperationNotSupported(nameof(DescriptionDefault));
                }
            }
        }

        public StringRef DescriptionStringRef
        {
            get
            {
                switch (InnerObject)
                {
                    case IDataElement12 dataElement12:
                        return ElreVia.Singleton.Invoke(() => dataElement12.DescriptionStringRef.Wrap(),
                            DispatcherPriority.Normal);
                    default:
                        throw OperationNotSupported(nameof(DescriptionStringRef));
                }
            }
        }

        /// <summary>
        /// Like LanguageModelPositionId, this value is kept on the wrapper alone.
        /// </summary>
        public long EditorPositionId { get; set; }

        public string Unit => InnerObject.Unit;

        public string UnitDefault
        {
            get
            {
                switch (InnerObject)
                {
                    case IDataElement11 dataElement11:
                        return ElreVia.Singleton.Invoke(() => dataElement11.UnitDefault, DispatcherPriority.Normal);
                    default:
                        throw OperationNotSupported(nameof(UnitDefault));
                }
            }
        }

        public StringRef UnitStringRef
        {
            get
            {
                switch (InnerObject)
                {
                    case IDataElement12 dataElement12:
                        return ElreVia.Singleton.Invoke(() => dataElement12.UnitStringRef.Wrap(),
                            DispatcherPriority.Normal);
                    default:
                        throw OperationNotSupported(nameof(UnitStringRef));
                }
            }
        }

        /// <summary>
        /// Reading works on every element, but writing needs IDataElement7; MinValue and MaxValue
        /// follow the same split. The error names the setter method rather than the property.
        /// </summary>
        public string DefaultValue
        {
            get => ElreVia.Singleton.Invoke(() => InnerObject.DefaultValue, DispatcherPriority.Normal);
            set
            {
                switch (InnerObject)
                {
                    case IDataElement7 dataElement7:
                        ElreVia.Singleton.Invoke(() => dataElement7.SetDefaultValue(value), DispatcherPriority.Normal);
                        break;
                    default:
                        throw OperationNotSupported("SetDefaultValue");
                }
            }
        }

        public string MinValue
        {
            get => ElreVia.Singleton.Invoke(() => InnerObject.MinValue, DispatcherPriority.Normal);
            set
            {
                switch (InnerObject)
                {
                    case IDataElement7 dataElement7:
                        ElreVia.Singleton.Invoke(() => dataElement7.SetMinValue(value), DispatcherPriority.Normal);
                        break;
                    default:
                        throw OperationNotSupported("SetMinValue");
                }
            }
        }

        public string MaxValue
        {
            get => ElreVia.Singleton.Invoke(() => InnerObject.MaxValue, DispatcherPriority.Normal);
            set
            {
                switch (InnerObject)
                {
                    case IDataElement7 dataElement7:
                        ElreVia.Singleton.Invoke(() => dataElement7.SetMaxValue(value), DispatcherPriority.Normal);
                        break;
                    default:
                        throw OperationNotSupported("SetMaxValue");
                }
            }
        }

        public string UserComment
        {
            get => ElreVia.Singleton.Invoke(() => InnerObject.UserComment, DispatcherPriority.Normal);
            set => ElreVia.Singleton.Invoke(() => InnerObject.UserComment = value, DispatcherPriority.Normal);
        }

        public string VisibleName
        {
            get { return ElreVia.Singleton.Invoke(() => InnerObject.VisibleName, DispatcherPriority.Normal); }
        }

        public string VisibleNameDefault
        {
            get
            {
                switch (InnerObject)
                {
                    case IDataElement11 dataElement11:
                        return ElreVia.Singleton.Invoke(() => dataElement11.VisibleNameDefault, DispatcherPriority.Normal);
                    default:
                        throw OperationNotSupported(nameof(VisibleNameDefault));
                }
            }
        }

        public StringRef VisibleNameStringRef
        {
            get
            {
                switch (InnerObject)
                {
                    case IDataElement12 dataElement12:
                        return ElreVia.Singleton.Invoke(() => dataElement12.VisibleNameStringRef.Wrap(),
                            DispatcherPriority.Normal);
                    default:
                        throw OperationNotSupported(nameof(VisibleNameStringRef));
                }
            }
        }

        /// <summary>
        /// Only IDataElement10 exposes this; older elements throw OperationNotSupported.
        /// </summary>
        public string WatchFbInstanceVariable
        {
            get
            {
                switch (InnerObject)
                {
                    case IDataElement10 dataElement10:
                        return ElreVia.Singleton.Invoke(() => dataElement10.WatchFbInstanceVariable,
                            DispatcherPriority.Normal);
                    default:
                        throw OperationNotSupported(nameof(WatchFbInstanceVariable));
                }
            }
        }
    }
}
